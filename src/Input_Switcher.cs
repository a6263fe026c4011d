using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

public class Input_Switcher : BasicPlayableBehaviour
{


	public ExposedReference<Player_Movement> Component;

	Player_Movement _component;

	public bool 
		EnabledOnStart,

		EnabledOnEnd;


	// Called when the owning graph starts playing
	public override void OnGraphStart(Playable playable)
	{
		// Resolved at graph start; an unbound reference stays null and every callback does
		// nothing.
		_component = Component.Resolve (playable.GetGraph ().GetResolver ());

	}

	// Called when the owning graph stops playing
	public override void OnGraphStop(Playable playable)
	{
		if (_component != null && EnabledOnEnd) {

			_component.EnableInputPlayer ();

		}
	}

	// Called when the state of the playable is set to Play
	public override void OnBehaviourPlay(Playable playable, FrameData info)
	{
		// Input is disabled on clip play only when EnabledOnEnd is set.
		if (_component != null && EnabledOnEnd) {

			_component.DisableInput ();

		}
	}

	// Called when the state of the playable is set to Paused
	public override void OnBehaviourPause(Playable playable, FrameData info)
	{
		if (_component != null && EnabledOnEnd) {
			_component.EnableInputPlayer ();
		}
	}


	// Called each frame while the state is set to Play
	public override void PrepareFrame(Playable playable, FrameData info)
	{
	}
}
