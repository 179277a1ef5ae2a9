// Stand-in for the Unity engine: StandIn, the stand-in's own host API (not a Unity API) to load scenes and run frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class StandIn
    {
        // The builder creates the scene's objects; Awake/OnEnable wait until it returns, as in a scene file.
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        // Same as Application.LoadLevelAsync: the scene loads at the start of the next frame.
        public static AsyncOperation LoadScene(string name) { return Application.LoadLevelAsync(name); }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60.0);
            RunFrames(frames > 0 ? frames : seconds > 0f ? 1 : 0);
        }

        public static void PressKey(KeyCode key) { Engine.keysPressed.Add(key); }

        public static void Pause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }

        public static List<GameObject> LiveObjects() { return Engine.Hierarchy(); }

        public static bool QuitRequested { get; internal set; }

        // Every PlayerPrefs key with its value, sorted by key.
        public static SortedDictionary<string, object> PlayerPrefsEntries() { return PlayerPrefs.All(); }

        public static void Reset()
        {
            for (int pass = 0; pass < 5 && Engine.objects.Count > 0; pass++)
                foreach (GameObject go in Engine.objects.ToArray())
                    if (go.transform.parent == null) Engine.DestroyNow(go);
            Engine.objects.Clear();
            Engine.building = 0;
            Engine.invokes.Clear();
            Engine.coroutines.Clear();
            Engine.destroyQueue.Clear();
            Engine.loads.Clear();
            Engine.keysPressed.Clear();
            Engine.keysDown.Clear();
            Engine.frame = 0;
            Engine.time = Engine.realtime = 0.0;
            Time.timeScale = 1f;
            PlayerPrefs.Clear();
            Application.Restore();
            Screen.Restore();
            SystemInfo.Restore();
            Social.Restore();
            RenderTexture.active = null;
            AudioListener.volume = 1f;
            QuitRequested = false;
            Random.rng = new System.Random(Random.Seed);
        }
    }
}
