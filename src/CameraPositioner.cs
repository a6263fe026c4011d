using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

public class CameraPositioner : BasicPlayableBehaviour
{
	public Vector3 DefaultPosition;

	public ExposedReference<Transform> CameraTransform;

	Transform _component;




	// Called when the owning graph starts playing
	public override void OnGraphStart(Playable playable)
	{
		
		// Resolved once per graph start; an unbound reference stays null and nothing is reset.
		_component = CameraTransform.Resolve (playable.GetGraph ().GetResolver ());
	}

	// Called when the owning graph stops playing
	public override void OnGraphStop(Playable playable)
	{
		if (_component != null){
			
			_component.localPosition = DefaultPosition;
		}
	}

	// Called when the state of the playable is set to Play

	public override void OnBehaviourPlay(Playable playable, FrameData info)
	{
	
	}

	// Called when the state of the playable is set to Paused
	public override void OnBehaviourPause(Playable playable, FrameData info)
	{
		// The camera snaps back to DefaultPosition both on pause and when the graph stops.
		if (_component != null)
		{
			
			_component.localPosition = DefaultPosition;
		}
	}


	// Called each frame while the state is set to Play
	public override void PrepareFrame(Playable playable, FrameData info)
	{
	
	}
}
