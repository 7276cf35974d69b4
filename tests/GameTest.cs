using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using GoogleMobileAds.Api;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts as a fresh launch on a new device: the game's static state as the program
    /// starts, empty save data, the example's scene builders registered.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        static Dictionary<FieldInfo, object> s_launchStatics;

        protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Engine.Reset();
            ResetStatics();
            Engine.rethrowExceptions = true;
            Engine.frameTime = 1f / 30f;
            Debug.unityLogger.logEnabled = true;
            Application.persistentDataPath = dataPath;
            Application.systemLanguage = SystemLanguage.English;
            RewardBasedVideoAd.Reset();
            UnityPurchasing.Reset();
            PlayGamesPlatform.Reset();
            Scenes.room = null;
            Scenes.Register();
        }

        public void Dispose()
        {
            Engine.Reset();
            if (Directory.Exists(dataPath))
                Directory.Delete(dataPath, true);
        }

        /// <summary>
        /// The game's static fields back to their values at program start; collections are
        /// emptied in place.
        /// </summary>
        protected static void ResetStatics()
        {
            if (s_launchStatics == null)
            {
                s_launchStatics = new Dictionary<FieldInfo, object>();
                foreach (Type type in typeof(GameController).Assembly.GetTypes())
                {
                    if (type.IsGenericTypeDefinition)
                        continue;
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsLiteral)
                            s_launchStatics[field] = field.GetValue(null);
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> pair in s_launchStatics)
            {
                if (pair.Value is IList list && !list.IsFixedSize)
                    list.Clear();
                else if (pair.Value is IDictionary dictionary)
                    dictionary.Clear();
                else if (!pair.Key.IsInitOnly)
                    pair.Key.SetValue(null, pair.Value);
            }
        }

        /// <summary>
        /// A new launch on the same device: static state as at program start, save data kept.
        /// </summary>
        protected void Relaunch()
        {
            Engine.Reset();
            ResetStatics();
            RewardBasedVideoAd.Reset();
            Application.persistentDataPath = dataPath;
        }

        /// <summary>
        /// Loads a scene through its builder and runs its first frame.
        /// </summary>
        protected static void Load(string sceneName)
        {
            Engine.LoadScene(sceneName);
            Engine.Step();
        }

        /// <summary>
        /// The title loads the save and game data, as every later scene expects.
        /// </summary>
        protected static void Title()
        {
            Load("TitleScene");
        }

        /// <summary>
        /// The stage list after the title.
        /// </summary>
        protected static void StageSelect()
        {
            Title();
            Load("StageSelectScene");
        }

        /// <summary>
        /// A stage after the title, with the room's objects, run through its start effect and
        /// opening story to play.
        /// </summary>
        protected static void Stage(int stage, Action room = null)
        {
            Title();
            Scenes.room = room;
            Load("Stage_" + stage.ToString("00"));
            for (int i = 0; i < 200 && !GameController.instance.IsGameState(GameState.Play); i++)
            {
                Engine.Step();
                Widgets.Press("Button_next");
            }
            Assert.True(GameController.instance.IsGameState(GameState.Play));
            Engine.Run(0.1f);
        }

        /// <summary>
        /// An object of a room with a sprite and a box, on the layer the camera's taps look in.
        /// </summary>
        protected static T Thing<T>(string name, float x = 0f, bool sprite = true, bool active = true) where T : Component
        {
            GameObject go = Widgets.Obj(name, null, active);
            go.layer = LayerMask.NameToLayer(typeof(T) == typeof(Obj_Item) ? "Item" : "Object");
            go.transform.localPosition = new Vector3(x, 0f, 0f);
            go.AddComponent<SpriteRenderer>().enabled = sprite;
            go.AddComponent<BoxCollider2D>();
            return go.AddComponent<T>();
        }

        /// <summary>
        /// The item, given when missing, selected in the inventory and taken in use.
        /// </summary>
        protected static void Use(string item)
        {
            Inventory inventory = Inventory.instance;
            if (!inventory.IsExistItem(item))
                inventory.AddItem(item, false, false);
            inventory.AllUnselectItem();
            for (int i = 0; i < Inventory.MAX_SLOT_COUNT; i++)
            {
                if (!inventory.IsEmptySlot(i) && inventory.GetItemId(i) == ItemDataBase.instance.GetItem(item).id)
                {
                    inventory.SelectItem(i);
                    break;
                }
            }
            inventory.UseItem(() => { });
        }

        protected static bool Press(string button)
        {
            bool pressed = Widgets.Press(button);
            Engine.Step();
            return pressed;
        }

        protected static GameObject Find(string name)
        {
            return Widgets.Find(name);
        }

        protected static T Find<T>(string name) where T : Component
        {
            return Widgets.Find<T>(name);
        }

        protected static bool Active(string name)
        {
            GameObject go = Widgets.Find(name);
            return go != null && go.activeInHierarchy;
        }

        protected static string TextOf(string name)
        {
            return Widgets.Find<UnityEngine.UI.Text>(name).text;
        }
    }
}
