/*
 * Plays one named fade child at a time. It shows the panel and the child, restarts the child's
 * alpha tween, and hides everything again once the tween's duration has passed.
 */
using UnityEngine;

public class FadePanel : MonoBehaviour 
{
	public void Fade(string aFadeName)
	{
		Debug.Log("[FadePanel] Fade received: " + aFadeName);
		// Any fade already playing is hidden first. If the name is not found, the panel stays
		// hidden.
		DeactivateAllFades();
		Transform fadeTransform = transform.Find(aFadeName);
		if(fadeTransform != null) 
		{
			if(!gameObject.activeSelf) { gameObject.SetActive(true); }
			fadeTransform.gameObject.SetActive(true);
			// Turning the tween off and back on gives it a fresh enable, even if it was left
			// enabled by an earlier fade.
			fadeTransform.GetComponent<XTweenAlpha>().enabled = false;
			fadeTransform.GetComponent<XTweenAlpha>().enabled = true;
			// An earlier fade's pending FadeDone would hide this one part way.
			CancelInvoke();
			Invoke("FadeDone", fadeTransform.GetComponent<XTweenAlpha>().duration);
		}
		else { Debug.Log("[FadePanel] Fade FadeObject not found!"); }
	}

	void FadeDone()
	{
		DeactivateAllFades();
	}

   void DeactivateAllFades()
   {
      // Deactivate all
      foreach(Transform child in transform) 
      {
         child.gameObject.SetActive(false);
      }

      // The panel hides itself too, so it only appears while a fade is playing.
      if(gameObject.activeSelf) { gameObject.SetActive(false); }
   }
}
