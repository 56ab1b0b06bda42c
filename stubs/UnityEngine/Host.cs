// The stand-in engine's host side: what a program playing the engine's part (example/, tests) uses to
// build a scene, feed time and input, and play the physics and renderer events that are not simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UnityStandIn
{
    public static class Host
    {
        /// <summary>Where PlayerPrefs.Save writes; Reset reads it back.</summary>
        public static string PrefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "glass-ball-standin", "playerprefs.txt");

        public static float FrameLength { get => Time.frameLength; set => Time.frameLength = value; }
        public static NetworkReachability InternetReachability { get => Application.reachability; set => Application.reachability = value; }
        public static SystemLanguage SystemLanguage { get => Application.language; set => Application.language = value; }
        public static bool HasQuit => World.quit;
        /// <summary>Exceptions thrown by scripts (logged, and the frame went on).</summary>
        public static IReadOnlyList<Exception> Errors => World.errors;
        /// <summary>What AudioSources played: the source's name for Play, the clip's for PlayOneShot.</summary>
        public static IReadOnlyList<string> Sounds => World.sounds;
        public static IEnumerable<GameObject> ActiveObjects => World.ActiveObjects();

        /// <summary>An empty scene at time 0 with a fresh engine state, PlayerPrefs read from PrefsFile.</summary>
        public static void Reset(int seed = 1)
        {
            World.Clear();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Physics.gravity = new Vector3(0, -9.81f, 0);
            AudioListener.volume = 1;
            AudioListener.pause = false;
            Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.language = SystemLanguage.English;
            PlayerPrefs.Load(PrefsFile);
            UnityEngine.Random.source = new System.Random(seed);
        }

        /// <summary>Takes an object (and its children) out of the scene, as a prefab template: not found,
        /// sent no messages, only copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            World.roots.Remove(go);
            return go;
        }

        public static void Step() => World.Step();

        /// <summary>Runs frames for the given seconds of unscaled frame time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.frameLength); i > 0 && !HasQuit; i--) World.Step();
        }

        /// <summary>A press at a screen point (y grows upwards) on the next frame; with a target, raycasts hit
        /// it and its Button is clicked. Without hold it is released after that frame.</summary>
        public static void Press(float x, float y, GameObject target = null, bool hold = false) =>
            Input.presses.Enqueue(new Input.Press { point = new Vector3(x, y, 0), target = target, hold = hold });

        /// <summary>A one-frame touch on an object, at the centre of the screen.</summary>
        public static void Tap(GameObject target) => Press(Screen.width / 2f, Screen.height / 2f, target);

        public static void Release() => Input.releaseRequested = true;

        /// <summary>A key press, down for the next frame.</summary>
        public static void Key(KeyCode key) => Input.pendingKeys.Add(key);

        /// <summary>Sends a message to every behaviour on the object that has it, as the engine would.</summary>
        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList()) World.Send(b, message, args);
        }

        /// <summary>A contact between two bodies: OnCollisionEnter on both, each told of the other.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            Send(a, "OnCollisionEnter", new Collision(b));
            Send(b, "OnCollisionEnter", new Collision(a));
        }

        /// <summary>Ends the run as the player does: OnApplicationQuit to every behaviour, once.</summary>
        public static void Quit()
        {
            Application.Quit();
            if (!HasQuit) World.Step();
        }
    }
}
