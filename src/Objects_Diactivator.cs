using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Switches all listed renderers on or off together; both methods also appear in the component's
/// inspector context menu.
/// </summary>
public class Objects_Diactivator : MonoBehaviour {


	public List<Renderer>ListOfObjects = new List<Renderer>();

	[ContextMenu("Отключить рендер")]
	public void DiactivateObjects()
	{
		foreach (Renderer LightR in ListOfObjects) {
			LightR.enabled = false;
		}
	}

	[ContextMenu("включить рендер")]
	public void ActivateObjects()
	{
		foreach (Renderer LightR in ListOfObjects) {
			LightR.enabled = true;
		}
	}
}
