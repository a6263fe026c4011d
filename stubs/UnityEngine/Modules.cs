// Stand-in for Unity's modules the scripts import: SceneManagement, Events, AI (NavMeshAgent),
// Audio (AudioMixer), Playables and Timeline (PlayableDirector, BasicPlayableBehaviour).
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal SceneData data;

        public string name { get { return data.name; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { data = World.active };
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            World.RequestLoad(World.IndexOf(sceneName), sceneName, mode, false);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            World.RequestLoad(sceneBuildIndex, "#" + sceneBuildIndex, LoadSceneMode.Single, false);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return World.RequestLoad(World.IndexOf(sceneName), sceneName, LoadSceneMode.Single, true);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return World.RequestUnload(sceneName);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward the end of its path at speed each frame while enabled and not
    /// stopped. As in Unity, a path is not ready at once: one asked for is pending until the end of
    /// the next frame, and until then remainingDistance still reads the old path.</summary>
    public sealed class NavMeshAgent : Behaviour
    {
        internal bool hasPath;
        Vector3 pathEnd;
        int requestFrame;
        public Vector3 destination;
        public bool pathPending { get; private set; }
        public bool isStopped;
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 velocity;

        public bool SetDestination(Vector3 target)
        {
            if (!enabled)
            {
                Debug.LogError(name + " gets no destination: its agent is off");
                return false;
            }
            destination = target;
            if (!pathPending)
            {
                pathPending = true;
                requestFrame = Time.frameCount;
            }
            return true;
        }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, pathEnd) : 0f; }
        }

        void LateUpdate()
        {
            if (pathPending && Time.frameCount > requestFrame)
            {
                pathPending = false;
                pathEnd = destination;
                hasPath = true;
            }
        }

        void Update()
        {
            if (isStopped || !hasPath)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 toTarget = pathEnd - transform.position;
            float step = speed * Time.deltaTime;
            // stoppingDistance is never read, so the agent always walks right onto the path end,
            // and velocity jumps straight to full speed. Unity's agent halts within
            // stoppingDistance and speeds up by its acceleration.
            if (toTarget.magnitude <= step)
            {
                transform.position = pathEnd;
                velocity = Vector3.zero;
            }
            else
            {
                velocity = toTarget.normalized * speed;
                transform.position += toTarget.normalized * step;
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the exposed parameters set on it.</summary>
    public sealed class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is accepted and stored. Unity returns false and changes nothing when the mixer
        /// exposes no parameter by that name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        /// <summary>
        /// The result here only tells whether a value had been set. In Unity, false means the mixer
        /// exposes no parameter by that name.
        /// </summary>
        public bool ClearFloat(string name)
        {
            return values.Remove(name);
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    public struct PropertyName
    {
        internal string id;

        public static implicit operator PropertyName(string name)
        {
            return new PropertyName { id = name };
        }
    }

    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(PropertyName id, out bool idValid);
    }

    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver == null || exposedName.id == null)
            {
                return null;
            }
            // An id the table lacks gives null here. Unity's ExposedReference also carries a
            // defaultValue that it returns in that case.
            return resolver.GetReferenceValue(exposedName, out bool valid) as T;
        }
    }

    public struct FrameData
    {
    }

    public struct PlayableGraph
    {
        internal PlayableDirector director;

        public IExposedPropertyTable GetResolver()
        {
            return director;
        }
    }

    public struct Playable
    {
        internal PlayableDirector director;

        public PlayableGraph GetGraph()
        {
            return new PlayableGraph { director = director };
        }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract double duration { get; }
    }

    /// <summary>Plays its asset's clips in time; no animation is evaluated.</summary>
    public sealed class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        internal Dictionary<string, Object> references = new Dictionary<string, Object>();
        public PlayableAsset playableAsset;
        public bool playOnAwake = true;
        public double time;

        public PlayState state { get; private set; }

        public void SetReferenceValue(PropertyName id, Object value)
        {
            references[id.id] = value;
        }

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            idValid = references.TryGetValue(id.id, out Object value);
            return value;
        }

        IEnumerable<BasicPlayableBehaviour> Clips()
        {
            return playableAsset is TimelineAsset timeline ? timeline.clips : new List<BasicPlayableBehaviour>();
        }

        public void Play()
        {
            if (state == PlayState.Playing)
            {
                return;
            }
            state = PlayState.Playing;
            time = 0;
            Playable playable = new Playable { director = this };
            foreach (BasicPlayableBehaviour clip in Clips())
            {
                clip.OnGraphStart(playable);
                clip.OnBehaviourPlay(playable, new FrameData());
            }
        }

        public void Stop()
        {
            if (state != PlayState.Playing)
            {
                return;
            }
            state = PlayState.Paused;
            Playable playable = new Playable { director = this };
            foreach (BasicPlayableBehaviour clip in Clips())
            {
                clip.OnBehaviourPause(playable, new FrameData());
                clip.OnGraphStop(playable);
            }
        }

        void Awake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        void Update()
        {
            if (state != PlayState.Playing)
            {
                return;
            }
            time += Time.deltaTime;
            Playable playable = new Playable { director = this };
            foreach (BasicPlayableBehaviour clip in Clips())
            {
                clip.PrepareFrame(playable, new FrameData());
            }
            if (playableAsset == null || time >= playableAsset.duration)
            {
                Stop();
            }
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    public class BasicPlayableBehaviour : ScriptableObject
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void OnGraphStop(Playable playable)
        {
        }

        public virtual void OnBehaviourPlay(Playable playable, FrameData info)
        {
        }

        public virtual void OnBehaviourPause(Playable playable, FrameData info)
        {
        }

        public virtual void PrepareFrame(Playable playable, FrameData info)
        {
        }
    }

    /// <summary>A timeline's length and the behaviours of its clips.</summary>
    public sealed class TimelineAsset : PlayableAsset
    {
        public double length;
        public List<BasicPlayableBehaviour> clips = new List<BasicPlayableBehaviour>();

        public override double duration { get { return length; } }
    }
}
