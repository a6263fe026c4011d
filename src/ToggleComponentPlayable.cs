using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

// A behaviour that is attached to a playable
public class ToggleComponentPlayable : BasicPlayableBehaviour
{
    public ExposedReference<MonoBehaviour> Component;
    public ExposedReference<Animator> Animator;
    public ExposedReference<Camera> Camera;
    private MonoBehaviour _component;
    private Animator _Animator;
    private Camera _Camera;
    public bool EnabledOnStart;
    public bool EnabledOnEnd;

    GameObject m_GameObject;

    // Called when the owning graph starts playing
    public override void OnGraphStart(Playable playable)
    {
        // Exposed references only resolve against the graph's resolver, so they are resolved once
        // here and cached; an unbound slot stays null and is skipped later.
        _component = Component.Resolve(playable.GetGraph().GetResolver());
        _Animator = Animator.Resolve(playable.GetGraph().GetResolver());
        _Camera = Camera.Resolve(playable.GetGraph().GetResolver());
    }

    // Called when the state of the playable is set to Play
    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        // Each target is optional; only the ones bound in the clip are switched to EnabledOnStart
        // when the clip begins.
        if (_component != null)
            _component.enabled = EnabledOnStart;
        if (_Animator != null)
            _Animator.enabled = EnabledOnStart;
        if (_Camera != null)
            _Camera.enabled = EnabledOnStart;
    }

    // Called when the state of the playable is set to Paused
    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        // Pause also fires when the clip ends or the graph stops, so this is where EnabledOnEnd is
        // applied.
        if (_component != null)
            _component.enabled = EnabledOnEnd;
        if (_Animator != null)
            _Animator.enabled = EnabledOnEnd;
        if (_Camera != null)
            _Camera.enabled = EnabledOnEnd;
    }
}
