using System;
using System.Globalization;
using System.Reflection;
using StandIn;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Starts the game at its first scene and runs it from typed commands, printing the screen as
    /// text after each one.
    /// </summary>
    public static class Program
    {
        const string Help = "commands: press <button> | press <Object>.<Method> [arg] | tap <object> | tap <x> <y> | drag <x1> <y1> <x2> <y2> | back | wait <seconds> | quit";

        /// <summary>
        /// Options: --data DIR (where the save data and settings live), --language NAME (the
        /// device's language, e.g. Korean; English by default).
        /// </summary>
        public static void Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data")
                    Application.persistentDataPath = args[i + 1];
                else if (args[i] == "--language")
                    Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1]);
            }

            Console.WriteLine(Help);
            Scenes.Register();
            Engine.LoadScene(Scenes.FirstScene);
            Engine.Step();
            int recordedShown = 0;
            Console.Write(Widgets.Screen(ref recordedShown));

            string line;
            while (!Application.isQuitting && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;
                string answer = Run(words);
                if (answer != null)
                    Console.WriteLine(answer);
                Console.Write(Widgets.Screen(ref recordedShown));
            }
        }

        /// <summary>
        /// Runs one command and the frames it takes; an answer when it could not be done.
        /// </summary>
        static string Run(string[] words)
        {
            switch (words[0])
            {
                case "press" when words.Length >= 2:
                    bool pressed = words[1].Contains(".") ? Call(words[1], words.Length > 2 ? words[2] : null) : Widgets.Press(words[1]);
                    Engine.Run(0.1f);
                    return pressed ? null : "nothing to press: " + words[1];
                case "tap" when words.Length == 3:
                    Widgets.TapAt(new Vector2(Number(words[1]), Number(words[2])));
                    return null;
                case "tap" when words.Length == 2:
                    return Widgets.Tap(words[1]) ? null : "nothing to tap: " + words[1];
                case "drag" when words.Length == 5:
                    Widgets.Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])));
                    return null;
                case "back":
                    Engine.PressKey(KeyCode.Escape);
                    Engine.Step();
                    return null;
                case "wait" when words.Length == 2:
                    Engine.Run(Number(words[1]));
                    return null;
                default:
                    return Help;
            }
        }

        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Calls the public method of a script on an active object, with a number or text
        /// argument, as a button wired to it would; false when it takes any other argument.
        /// </summary>
        static bool Call(string target, string argument)
        {
            string[] parts = target.Split('.');
            GameObject go = Widgets.Find(parts[0]);
            if (go == null || !go.activeInHierarchy)
                return false;
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    Type type = parameters.Length == 1 ? parameters[0].ParameterType : null;
                    if (method.Name != parts[1] || parameters.Length != (argument == null ? 0 : 1)
                        || type != null && type != typeof(int) && type != typeof(float) && type != typeof(string))
                        continue;
                    object[] values = argument == null ? null : new[] { Convert.ChangeType(argument, type, CultureInfo.InvariantCulture) };
                    method.Invoke(script, values);
                    return true;
                }
            }
            return false;
        }
    }
}
