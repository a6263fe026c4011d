// The host side of the stand-in: what the Unity player itself does. It registers the build list,
// builds and loads scenes, runs frames, feeds input and reports contacts, visibility and particle
// hits. The example and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Host
    {
        bool closed;

        /// <summary>Starts a fresh player whose PlayerPrefs and persistent data live in dataPath.</summary>
        public Host(string dataPath, int seed = 0)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            World.Reset();
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            Steamworks.SteamAPI.Reset();
            PlayerPrefs.Load();
            Random.InitState(seed);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        public bool Echo { set { World.echo = value; } }

        public IReadOnlyList<string> Log { get { return World.log; } }

        public bool QuitRequested { get { return World.quitRequested; } }

        /// <summary>Folder holding the game's text resources (Localization/&lt;language&gt;.txt).</summary>
        public string ResourceRoot { set { LocalizationService.ResourceRoot = value; } }

        public void AddScene(string name, Action build)
        {
            World.buildList.Add(new KeyValuePair<string, Action>(name, build));
        }

        public void LoadScene(int buildIndex)
        {
            World.Load(buildIndex, LoadSceneMode.Single);
        }

        /// <summary>Builds objects as a scene holds them: their Awake and OnEnable run once all are made.</summary>
        public void Build(Action build)
        {
            World.building++;
            try
            {
                build();
            }
            finally
            {
                World.EndBuild();
            }
        }

        /// <summary>A template object in no scene, for Instantiate.</summary>
        public GameObject Prefab(string name)
        {
            World.creatingPrefab = true;
            try
            {
                return new GameObject(name);
            }
            finally
            {
                World.creatingPrefab = false;
            }
        }

        public void Frame(float deltaTime = 1f / 60f)
        {
            if (closed)
            {
                return;
            }
            World.Frame(deltaTime);
            if (World.quitRequested)
            {
                Close();
            }
        }

        public void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-4f && !closed; t += deltaTime)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>Runs frames until the condition holds or the time is up; tells which.</summary>
        public bool RunUntil(Func<bool> condition, float maxSeconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < maxSeconds && !closed; t += deltaTime)
            {
                if (condition())
                {
                    return true;
                }
                Frame(deltaTime);
            }
            return condition();
        }

        /// <summary>The program ends: scripts hear OnApplicationQuit and the prefs are written.</summary>
        public void Close()
        {
            if (closed)
            {
                return;
            }
            closed = true;
            World.DispatchAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public void Press(string button) { Input.held.Add(button); }

        public void Release(string button) { Input.held.Remove(button); }

        /// <summary>Down in the next frame only.</summary>
        public void Tap(string button) { Input.tapped.Add(button); }

        public void Tap(KeyCode key) { Tap(key.ToString()); }

        public void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        public void SetJoysticks(params string[] names) { Input.joysticks = names; }

        public void SetScreen(Resolution current, params Resolution[] available)
        {
            Screen.currentResolution = current;
            Screen.resolutions = available;
        }

        /// <summary>Clicks the active button of that name, if the player could reach it.</summary>
        public bool Click(string buttonName)
        {
            GameObject found = GameObject.Find(buttonName);
            UI.Button button = found == null ? null : found.GetComponent<UI.Button>();
            if (button == null || !button.enabled)
            {
                return false;
            }
            foreach (CanvasGroup group in found.GetComponentsInParentGroups())
            {
                if (!group.interactable)
                {
                    return false;
                }
            }
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                // As the event system does: the exception is logged and the program goes on.
                Debug.LogException(e);
            }
            return true;
        }

        public void Enter(GameObject a, GameObject b)
        {
            Collider[] pair = Pair(a, b);
            World.triggers.Add(pair);
            World.Touch(pair[0], pair[1], "OnTriggerEnter", false);
        }

        public void Exit(GameObject a, GameObject b)
        {
            Collider[] pair = Pair(a, b);
            World.triggers.RemoveAll(p => Same(p, pair));
            World.Touch(pair[0], pair[1], "OnTriggerExit", false);
        }

        public void Collide(GameObject a, GameObject b)
        {
            Collider[] pair = Pair(a, b);
            World.collisions.Add(pair);
            World.Touch(pair[0], pair[1], "OnCollisionEnter", true);
        }

        public void Separate(GameObject a, GameObject b)
        {
            Collider[] pair = Pair(a, b);
            World.collisions.RemoveAll(p => Same(p, pair));
            World.Touch(pair[0], pair[1], "OnCollisionExit", true);
        }

        /// <summary>What the renderer tells: the object came into some camera's view, or left them all.</summary>
        public void Seen(GameObject go, bool visible)
        {
            World.Send(go, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
        }

        /// <summary>What a particle system tells: its particles hit the object.</summary>
        public void ParticlesHit(GameObject particles, GameObject hit)
        {
            World.Send(hit, "OnParticleCollision", particles);
        }

        static Collider[] Pair(GameObject a, GameObject b)
        {
            Collider[] pair = { a.GetComponent<Collider>(), b.GetComponent<Collider>() };
            if (pair[0] == null || pair[1] == null)
            {
                throw new InvalidOperationException("A contact needs a collider on both objects: " + a.name + ", " + b.name);
            }
            return pair;
        }

        static bool Same(Collider[] x, Collider[] y)
        {
            return (x[0] == (object)y[0] && x[1] == (object)y[1]) || (x[0] == (object)y[1] && x[1] == (object)y[0]);
        }
    }

    internal static class HostExtensions
    {
        internal static IEnumerable<CanvasGroup> GetComponentsInParentGroups(this GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    yield return group;
                }
            }
        }
    }
}
