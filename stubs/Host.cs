// Stand-in for the Unity engine, the host's side: what Unity itself does between the scripts, so that
// a program can drive them. It sends Start, Update and OnGUI as Unity does, runs coroutines a step a
// frame, presses keys, clicks GUI buttons and tells which scene LoadScene asked for.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static KeyCode pressed;
        internal static string click;
        static readonly List<string> drawn = new List<string>();

        // The scene the last LoadScene asked for, or null; the host clears it once built.
        public static string requestedScene;

        // The labels the last OnGUI pass drew.
        public static IList<string> Drawn { get { return drawn; } }

        public static bool CoroutinesRunning { get { return coroutines.Count > 0; } }

        internal static void Draw(string text)
        {
            if (text != string.Empty) drawn.Add(text);
        }

        // Forgets what the last run left: scene, coroutines, keys, clicks and the tapped object.
        public static void Reset()
        {
            GameObject.scene.Clear();
            coroutines.Clear();
            requestedScene = null;
            pressed = KeyCode.None;
            click = null;
            drawn.Clear();
            EventSystems.EventSystem.current.currentSelectedGameObject = null;
        }

        // Calls the method of that name, private ones too, on each script of the open scene's
        // active objects, in the order they were made and added.
        public static void Send(string message)
        {
            foreach (GameObject obj in GameObject.scene.ToArray())
            {
                if (!obj.activeInHierarchy) continue;
                foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>())
                {
                    MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
                    if (method != null) method.Invoke(script, null);
                }
            }
        }

        // Holds the key down for the next frame.
        public static void Press(KeyCode key)
        {
            pressed = key;
        }

        // One frame: Update, then one step of each coroutine started before it.
        public static void Frame()
        {
            IEnumerator[] running = coroutines.ToArray();
            Send("Update");
            foreach (IEnumerator routine in running)
            {
                if (coroutines.Contains(routine) && !routine.MoveNext()) coroutines.Remove(routine);
            }
            pressed = KeyCode.None;
        }

        // One OnGUI pass; the button with this label, if drawn, is clicked in it.
        public static void Gui(string clickLabel = null)
        {
            click = clickLabel;
            drawn.Clear();
            Send("OnGUI");
            click = null;
        }

        // The object the player tapped.
        public static void Select(GameObject obj)
        {
            EventSystems.EventSystem.current.currentSelectedGameObject = obj;
        }
    }
}
