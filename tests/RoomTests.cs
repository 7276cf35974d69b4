/*
 * Exercises room-level play: stage loading and the opening story, taps on objects with or without
 * an item in use, pickups into inventory slots, camera drags, doors, the inventory panel's
 * combine, dismantle, observe and use, and music muting. Ids reads the inventory as an array of
 * item ids per slot, 0 for empty, and Shown tests an object's sprite renderer. Each fact builds or
 * loads a stage, drives it through Press, Tap, Use, simulated touches and Engine.Run, and asserts
 * on active objects, texts, slot ids and played sounds.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Example.Widgets;

namespace Tests
{
    public class RoomTests : GameTest
    {
        static Obj_Door Door(string name, float x, string direction)
        {
            // The direction value decides what a second tap on an opened door does: "Next" moves
            // rooms and "Clear" ends the stage.
            Obj_Door door = Thing<Obj_Door>(name, x, false).Set("direction", direction);
            // Added inactive; becoming active marks the door as opened.
            Obj("Opened", door.transform, false);
            return door;
        }

        static Inventory Inv => Inventory.instance;

        static void Give(params string[] items)
        {
            foreach (string item in items)
                Inv.AddItem(item, false, false);
        }

        static int[] Ids()
        {
            // Walks all MAX_SLOT_COUNT slots, writing 0 where a slot is empty instead of asking
            // for its id.
            return Enumerable.Range(0, Inventory.MAX_SLOT_COUNT).Select(i => Inv.IsEmptySlot(i) ? 0 : Inv.GetItemId(i)).ToArray();
        }

        static bool Shown(string name)
        {
            return Find<SpriteRenderer>(name).enabled;
        }

        static void Next(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Press("Button_next");
                // 0.1 s after each press lets the story react before the next one.
                Engine.Run(0.1f);
            }
        }

        static Vector3 CameraPos => Find("Main Camera").transform.localPosition;

        // One frame of one touch on the screen's middle row, over the UI or not.
        static void Touch(TouchPhase phase, float x, float dx, bool overUI)
        {
            // Set before the step so the engine sees this frame's touch as over the UI or not.
            EventSystem.current.pointerOverUI = overUI;
            // The y position is fixed at 540; dx is the movement since the previous frame.
            Engine.SetTouches(new Touch { phase = phase, position = new Vector2(x, 540f), deltaPosition = new Vector2(dx, 0f) });
            Engine.Step();
        }

        /// <summary>
        /// The names of the clips played on the Effect object's AudioSource, in order.
        /// </summary>
        static System.Collections.Generic.List<string> Effects => Find("Effect").GetComponent<AudioSource>().played;

        // Stage start: data and empty inventory, start effect, opening story, then play; over 10 no story.
        [Fact]
        public void StageStart_EffectStoryThenPlay()
        {
            Title();
            Load("Stage_02");
            // Loading the stage fills the puzzle and item databases before anything else is
            // checked.
            Assert.Equal("07", PuzzleDataBase.instance.GetSolution("TimeBomb"));
            Assert.Equal(4, ItemDataBase.instance.GetItem("Item_pendent").id);
            Assert.All(Ids(), id => Assert.Equal(0, id));
            Assert.True(Active("Panel_start"));
            Assert.True(Recorded.Has("sound", "Start"));
            // After 2 s the start panel is gone and the story has begun.
            Engine.Run(2f);
            Assert.False(Active("Panel_start"));
            Assert.True(GameController.instance.IsGameState(GameState.Story));
            Assert.Equal("Another room.", TextOf("Text_story"));
            Assert.False(Active("Button_inventory"));
            // Five presses walk through the opening lines into play, when the buttons appear.
            Next(5);
            Assert.True(GameController.instance.IsGameState(GameState.Play));
            Assert.False(Active("Panel_story"));
            Assert.True(Active("Button_inventory") && Active("Button_hint") && Active("Button_pause"));

            Give("Item_key");
            Load("Stage_11");
            // Stage 11 is above 10 and has no opening story, so 1.5 s is enough to be in play.
            Engine.Run(1.5f);
            Assert.True(GameController.instance.IsGameState(GameState.Play));
            Assert.False(Active("Panel_story"));
            Assert.True(Active("Button_inventory"));
            Assert.Equal(2, ItemDataBase.instance.GetItem("Item_dryIce").id);
            Assert.All(Ids(), id => Assert.Equal(0, id));
        }

        // A tap runs the object's rule: refused with its message without the item, opens and reveals with it; a box toggles what it
        // still hides; drags pan within the room, and not when the touch began over the UI.
        [Fact]
        public void Search_TapRunsRuleAndDragPansClamped()
        {
            Stage(1, () =>
            {
                Obj_Item claw = Thing<Obj_Item>("Item_claw", 2f, active: false);
                // b_canEnableSprite lets the sack's sprite turn on when it is opened.
                Thing<Obj_Normal>("SackStorage", 2f, false).Set("b_canEnableSprite", true).Set("hided_Obj_Items", new[] { claw });
                Obj_Item[] pair = { Thing<Obj_Item>("Item_wheel", -3f, active: false), Thing<Obj_Item>("Item_toyCar", -4.5f, active: false) };
                Thing<Obj_Normal_repeat>("Box", -1.5f, false).Set("hided_Obj_Items", pair);
            });
            Tap("SackStorage");
            Assert.True(Active("Panel_systemMessage"));
            Assert.Equal("The sack is tied up tight.", TextOf("Text_message"));
            Assert.False(Shown("SackStorage") || Active("Item_claw"));

            Use("Item_knife");
            Tap("SackStorage");
            Assert.True(Shown("SackStorage") && Active("Item_claw"));
            // Opening the sack leaves no item in use.
            Assert.False(Inv.IsExistUsingItem());

            // The box toggles its items: the first tap shows both, and after the wheel is picked
            // up, further taps hide and show only the toy car.
            Tap("Box");
            Assert.True(Active("Item_wheel") && Active("Item_toyCar"));
            Tap("Item_wheel");
            Engine.Run(1.3f);
            Tap("Box");
            Assert.False(Active("Item_toyCar"));
            Tap("Box");
            Assert.True(Active("Item_toyCar"));

            // The touch begins over the UI, so the moves that follow are not treated as a pan and
            // the camera stays at the origin.
            Touch(TouchPhase.Began, 1200f, 0f, true);
            Touch(TouchPhase.Moved, 1100f, -100f, false);
            Touch(TouchPhase.Moved, 1000f, -100f, false);
            Touch(TouchPhase.Ended, 1000f, 0f, false);
            // Clearing the touches and stepping once ends the touch before the drag.
            Engine.SetTouches();
            Engine.Step();
            Assert.Equal((0f, 0f), (CameraPos.x, CameraPos.y));

            // The camera follows the touch's previous position, so it pans 4 of the drag's 5 moves.
            Drag(new Vector2(960f, 540f), new Vector2(760f, 540f));
            // Four of five moves of the 200-pixel drag give 160 pixels, and 1.28 / 160 makes each
            // pixel 0.008 units; dragging left moves the camera right.
            Assert.Equal(1.28f, CameraPos.x, 3);
            Drag(new Vector2(1800f, 100f), new Vector2(100f, 1040f));
            // The long diagonal drag is clamped: both coordinates stop at the room's limits
            // instead of following the drag.
            Assert.Equal(9.6f - 3.33f * 16f / 9f, CameraPos.x, 3);
            Assert.Equal(3.33f - 5.4f, CameraPos.y, 3);
        }

        // A tapped item goes to the first empty slot with its acquire effect, not through an open panel, and the next one shows after the
        // back key closed it; the yellow key needs the tongs in use.
        [Fact]
        public void PickUp_FirstEmptySlotAndToolRule()
        {
            Stage(7, () =>
            {
                Thing<Obj_Item>("Item_driver", 1f);
                Thing<Obj_Item>("Item_yellowKey", -1f);
            });
            Give("Item_beaker", "Item_tongs");
            // Leaves slot 0 empty and the tongs in slot 1.
            Inv.RemoveItem("Item_beaker");
            Press("Button_inventory");
            // With the inventory panel open the tap picks nothing up.
            Tap("Item_driver");
            Assert.True(Active("Item_driver"));
            Press("Button_close");
            Tap("Item_driver");
            // The driver, id 1, fills the empty slot 0; the tongs, id 2, stay in slot 1, and slot
            // 2 is still empty.
            Assert.Equal(new[] { 1, 2, 0 }, Ids().Take(3));
            Assert.False(Active("Item_driver"));
            Assert.True(Active("Panel_acquireItem"));
            Assert.Equal("Item_driver", Find<Image>("Image_acquiredItem").sprite.name);
            Assert.True(Recorded.Has("sound", "acquireItem"));
            // 0.3 s passes before the back key closes the acquire panel.
            Engine.Run(0.3f);
            BackButtonController.CloseCurrentShowingUI();
            Assert.False(Active("Panel_acquireItem"));

            Engine.Run(1f);
            Tap("Item_yellowKey");
            Assert.True(Active("Item_yellowKey"));
            // Without the tongs in use the yellow key stays where it is.
            Assert.False(Inv.IsExistItem("Item_yellowKey"));
            Inv.SelectItem(1);
            // Slot 1 holds the tongs; using them with an empty callback puts them in use for the
            // next tap.
            Inv.UseItem(() => { });
            Tap("Item_yellowKey");
            Assert.False(Active("Item_yellowKey"));
            // The key, id 7, goes into slot 2, the first empty slot.
            Assert.Equal(7, Ids()[2]);
            Assert.True(Active("Panel_acquireItem"));
            Assert.Equal("Item_yellowKey", Find<Image>("Image_acquiredItem").sprite.name);
        }

        // Stage 10: angles are read as the engine reports them, 0 to 360 with a little float drift. A middle lamp just below zero is
        // level for the switch; frames left just below their quarter turns still open the door.
        [Fact]
        public void Stage10_LampsAndFramesTakeDriftedAngles()
        {
            Obj_Door door = null;
            Stage(10, () =>
            {
                Obj_Normal_repeat[] lamps = { Thing<Obj_Normal_repeat>("Lamp", -4.5f), Thing<Obj_Normal_repeat>("Lamp_1", -3f), Thing<Obj_Normal_repeat>("Lamp_2", -1.5f) };
                // -3 degrees is read back as 357, just below a full turn.
                lamps[1].transform.localEulerAngles = new Vector3(0f, 0f, -3f);
                // Glow is the switch's inactive child, shown by b_activeChild when the switch
                // works.
                Obj("Glow", Thing<Obj_ActiveChild>("LampSwitch", 0f).Set("affectedObjs", lamps).Set("b_activeChild", true).transform, false);
                Obj_Normal_repeat[] frames = Enumerable.Range(0, 4).Select(i => Thing<Obj_Normal_repeat>("Frame_" + i, 1.5f * (i + 1))).ToArray();
                foreach (Obj_Normal_repeat frame in frames)
                    frame.transform.localEulerAngles = new Vector3(0f, 0f, -0.01f);
                door = Door("Door_frames", -3f, "Next");
                // Only Frame_0 carries the others and the door, so taps on it check the whole set.
                frames[0].Set("affectedObjs", frames.Concat(new Obj[] { door }).ToArray());
            });
            // Lamp is tapped twice and Lamp_2 once; Lamp_1 keeps its drifted angle.
            foreach (string lamp in new[] { "Lamp", "Lamp", "Lamp_2" })
                Tap(lamp);
            Tap("LampSwitch");
            Assert.True(Active("Glow"));
            Assert.True(Recorded.Has("sound", "Stage_10_Sound_12"));

            // Frame_1 is tapped once, Frame_2 twice, Frame_3 three times and Frame_0 three times,
            // leaving the door shut.
            foreach (string frame in new[] { "Frame_1", "Frame_2", "Frame_2", "Frame_3", "Frame_3", "Frame_3", "Frame_0", "Frame_0", "Frame_0" })
                Tap(frame);
            Assert.False(Shown("Door_frames"));
            // The fourth tap on Frame_0 completes the set and opens the door.
            Tap("Frame_0");
            Assert.True(Shown("Door_frames") && Active("Opened"));
        }

        // The inventory panel: combine two, dismantle one, observe a note and an item, use (equip).
        [Fact]
        public void Inventory_CombineDismantleObserveUse()
        {
            Stage(1);
            Give("Item_leverGrip", "Item_leverRod", "Item_toyCar", "Item_pictureFrameMemo", "Item_knife");
            Press("Button_inventory");
            Assert.True(Active("Panel_inventory"));
            Press("Button_slot0");
            Press("Button_slot1");
            // Two selected slots show the selection image.
            Assert.True(Active("Image_selected"));
            Press("Button_combine");
            // The grip and rod combine into id 3 in slot 0, leaving slot 1 empty; the toy car (8),
            // memo (1) and knife (2) stay put.
            Assert.Equal(new[] { 3, 0, 8, 1, 2 }, Ids().Take(5));
            Assert.Contains("Combine", Effects);

            Press("Button_slot2");
            Press("Button_dismantle");
            // The toy car dismantles into 7, which fills the empty slot 1, and 9, which takes its
            // own slot 2.
            Assert.Equal(new[] { 3, 7, 9, 1, 2 }, Ids().Take(5));
            Assert.Contains("Dismantle", Effects);

            Press("Button_slot3");
            Press("Button_observe");
            Assert.True(Active("Note_1"));
            Assert.Equal("The lever is not where it seems.", TextOf("Text_note"));
            // A second observe press closes what the first opened.
            Press("Button_observe");
            Press("Button_slot3");
            Press("Button_slot4");
            Press("Button_observe");
            Assert.True(Active("Image_observedItem"));
            Assert.Equal("Item_knife", Find<Image>("Image_observedItem").sprite.name);
            Press("Button_observe");

            // Use closes the panel and puts the knife in use, which the equip image then shows.
            Press("Button_use");
            Assert.False(Active("Panel_inventory"));
            Assert.True(Inv.IsUsingItem("Item_knife"));
            Image equip = Find<Image>("Image_equip");
            Assert.True(equip.enabled);
            Assert.Equal("Item_knife", equip.sprite.name);

            // The music box's melody mutes the music; closing the observe panel or the inventory during it brings the music back.
            Stage(11);
            Give("Item_orgol2");
            AudioSource bgm = Find<AudioSource>("Bgm");
            // The loop tests both ways of closing the observe panel while the melody plays.
            foreach (bool back in new[] { false, true })
            {
                Press("Button_inventory");
                Press("Button_slot0");
                Press("Button_observe");
                Engine.Run(1.5f);
                // After 1.5 s the melody has muted the music.
                Assert.Equal(0f, bgm.volume);
                if (back)
                    BackButtonController.CloseCurrentShowingUI();
                else
                    Press("Button_close");
                Assert.Equal(1f, bgm.volume);
                // Closes the inventory so the next loop starts from play.
                Press("Button_close");
            }
            // Music muted by something else, as the piano does, stays muted when the inventory closes with no melody cut off.
            AudioManager.instance.OnBgm(false);
            // Opening and closing the inventory with no melody cut off must leave the volume
            // alone.
            Press("Button_inventory");
            Press("Button_close");
            Assert.Equal(0f, bgm.volume);
        }

        // Doors: Next opens, then moves to room 2 under the fade; the locked clear door needs the key, then clears.
        [Fact]
        public void Doors_OpenMoveUnlockClear()
        {
            Stage(2, () =>
            {
                // One door at x 2 leads to the next room; the clear door sits at x 27.
                Door("Door_to_room2", 2f, "Next");
                Door("Door_to_clear", 27f, "Clear");
            });
            Tap("Door_to_room2");
            // The first tap only opens the door; the camera has not moved.
            Assert.True(Shown("Door_to_room2") && Active("Opened"));
            Assert.Equal(0f, CameraPos.x);
            Tap("Door_to_room2");
            Assert.True(Active("Image_crossFade"));
            // By 0.7 s the camera is at 25 while the fade is still above 0.8 opacity, so the move
            // happens behind it.
            Engine.Run(0.7f);
            Assert.Equal(25f, CameraPos.x);
            Assert.True(Active("Image_crossFade"));
            Assert.True(Find<Image>("Image_crossFade").color.a > 0.8f);
            Engine.Run(1f);
            Assert.False(Active("Image_crossFade"));

            Tap("Door_to_clear");
            // Without the key the clear door stays shut.
            Assert.False(Shown("Door_to_clear"));
            Use("Item_key");
            Tap("Door_to_clear");
            // The key opens it but the game stays in play; only the next tap clears.
            Assert.True(Shown("Door_to_clear"));
            Assert.True(GameController.instance.IsGameState(GameState.Play));
            Tap("Door_to_clear");
            Assert.True(GameController.instance.IsGameState(GameState.Clear));
            Assert.True(Active("Panel_clear"));
        }

        // Lines type out, a tap completes then advances, portraits follow the speaker; an item story shows the item.
        [Fact]
        public void Story_TypesCompletesAdvancesAndItemStory()
        {
            Title();
            // The room builder is replaced so that the stage gets a pendant whose pickup starts a
            // story.
            Example.Scenes.room = () => Thing<Obj_Item>("Item_pendent", 1f).Set("b_generateStory", true);
            Load("Stage_02");
            // Steps up to 60 frames until the story panel appears.
            for (int i = 0; i < 60 && !Active("Panel_story"); i++)
                Engine.Step();
            Engine.Run(0.2f);
            int typed = TextOf("Text_story").Length;
            Engine.Run(0.2f);
            // After 0.2 s the line is partly typed, and it grows by 0.4 s, so it types over time.
            Assert.InRange(typed, 1, TextOf("Text_story").Length - 1);
            Assert.True(Active("Image_Stew"));
            Assert.False(Active("Image_Jessica"));
            // The first press completes the line at once; it does not change during the next 0.5
            // s.
            Next();
            Assert.Equal("Another room.", TextOf("Text_story"));
            Engine.Run(0.5f);
            Assert.Equal("Another room.", TextOf("Text_story"));
            // The second press moves to the next speaker, whose portrait replaces the first.
            Next();
            Assert.Equal("Jessica", TextOf("Text_speaker"));
            Assert.True(Active("Image_Jessica"));
            Assert.False(Active("Image_Stew"));
            // The new line has only just started typing, so 1 to 5 characters show.
            Assert.InRange(TextOf("Text_story").Length, 1, 5);
            Next(4);
            Assert.True(GameController.instance.IsGameState(GameState.Play));

            Tap("Item_pendent");
            Assert.True(Inv.IsExistItem("Item_pendent"));
            // A story item skips the acquire panel and opens the story with the item's image.
            Assert.False(Active("Panel_acquireItem"));
            Assert.True(Active("Panel_story"));
            Assert.Equal("Item_pendent", Find<Image>("Image_storyItem").sprite.name);
            Assert.True(Active("Image_storyItem") && Active("Image_Jessica"));
        }

        // A full inventory takes nothing: AddItem changes no slot and shows nothing; the tapped item stays.
        [Fact]
        public void FullInventory_RefusesItem()
        {
            Stage(1, () => Thing<Obj_Item>("Item_knife", 1f));
            // Every slot is filled with claws.
            Give(Enumerable.Repeat("Item_claw", Inventory.MAX_SLOT_COUNT).ToArray());
            // The extra AddItem finds no empty slot.
            Inv.AddItem("Item_knife");
            Engine.Step();
            Tap("Item_knife");
            Assert.True(Active("Item_knife"));
            // Every slot still holds the claw, id 6.
            Assert.All(Ids(), id => Assert.Equal(6, id));
            Assert.False(Active("Panel_acquireItem"));
            Assert.DoesNotContain("acquireItem", Effects);
        }

        // Combine or dismantle with no entry, or parts that would not fit, change nothing and play nothing.
        [Fact]
        public void CombineDismantle_NoEntryOrNoRoom_ChangeNothing()
        {
            Stage(1);
            Give("Item_knife", "Item_claw", "Item_toyCar");
            // Three items and seven wheels are given before the snapshot of the slots.
            Give(Enumerable.Repeat("Item_wheel", 7).ToArray());
            int[] before = Ids();
            Press("Button_inventory");
            // Knife with claw has no combine entry, the claw has no dismantle entry, and the toy
            // car's parts would not fit.
            foreach (string button in new[] { "Button_slot0", "Button_slot1", "Button_combine", "Button_slot1", "Button_dismantle",
                "Button_slot0", "Button_slot2", "Button_dismantle" })
                Press(button);
            // After the refused attempts slot 2 stays selected.
            Assert.True(Inv.IsSelectedItem(2));
            Assert.Equal(before, Ids());
            Assert.DoesNotContain("Combine", Effects);
            Assert.DoesNotContain("Dismantle", Effects);
        }
    }
}
