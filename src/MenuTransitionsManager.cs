using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BeautifulTransitions.Scripts.Transitions;

public class MenuTransitionsManager : MonoBehaviour 
{
	// The pending hide of each object transitioned out.
	Dictionary<GameObject, Coroutine> hiding = new Dictionary<GameObject, Coroutine>();

	/// <summary>
	/// The object is activated first, so the transition has an active target to animate. A hide
	/// still pending from TransitionOut is stopped, so it does not deactivate the object again.
	/// </summary>
	public void TransitionIn (GameObject ObjectToTransition) 
	{
		if (hiding.ContainsKey(ObjectToTransition))
			StopCoroutine(hiding[ObjectToTransition]);
		ObjectToTransition.SetActive(true);
		TransitionHelper.TransitionIn(ObjectToTransition);
	}

	public void TransitionOut (GameObject ObjectToTransition) 
	{
		TransitionHelper.TransitionOut(ObjectToTransition);
		// The object is deactivated 0.4 s later, which should match the out-transition length. A
		// shorter delay cuts the animation off.
		hiding[ObjectToTransition] = StartCoroutine(HideAfter(ObjectToTransition, 0.4f));
	}

	IEnumerator HideAfter(GameObject ObjectToTransition, float delay) 
	{
		yield return new WaitForSeconds(delay);
		ObjectToTransition.SetActive(false);
	}
}
