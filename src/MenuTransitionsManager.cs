using UnityEngine;
using System.Collections;
using BeautifulTransitions.Scripts.Transitions;

public class MenuTransitionsManager : MonoBehaviour 
{
	/// <summary>
	/// The object is activated first, so the transition has an active target to animate.
	/// </summary>
	public void TransitionIn (GameObject ObjectToTransition) 
	{
		ObjectToTransition.SetActive(true);
		TransitionHelper.TransitionIn(ObjectToTransition);
	}

	public void TransitionOut (GameObject ObjectToTransition) 
	{
		TransitionHelper.TransitionOut(ObjectToTransition);
		// The object is deactivated 0.4 s later, which should match the out-transition length. A
		// shorter delay cuts the animation off.
		StartCoroutine(HideAfter(ObjectToTransition, 0.4f));
	}

	IEnumerator HideAfter(GameObject ObjectToTransition, float delay) 
	{
		yield return new WaitForSeconds(delay);
		ObjectToTransition.SetActive(false);
	}
}
