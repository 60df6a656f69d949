/*
 * Shows an advertisement panel that makes the user wait before it can be closed. On enable, Init
 * finds the child objects, sets the skip label to the full wait and hides every child. Unless the
 * panel has already run once with sequenceRunOnce set, Sequence shows the ad elements, runs
 * NagTimer's per-second countdown and then calls SkipSequence. SkipSequence swaps the countdown
 * button for the close button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AdvertisementPanel : MonoBehaviour
{
   [HideInInspector] public bool sequenceInProgress;
   [HideInInspector] public bool sequenceRanOnce;

   private GameObject image;
   private GameObject header;
   private GameObject advertisementButton;
   private GameObject advertisementSkipInSecondsButton;
   private Text advertisementSkipInSecondsButtonText;
   private GameObject advertisementSkipButton;
   private GameObject advertisementCloseButton;	
   private GameObject brandingButton;  

   public bool sequenceRunOnce = true;				// Only run sequence once per Panel to show more prominently
   public bool sequenceSkippable = true;			// Allow to skip sequence using button click
   public bool showElements = true;
   /// <summary>
   /// Also the number of one-second steps NagTimer counts down.
   /// </summary>
   public int nagTime = 5;							// Default amount of seconds to "nag user" with ad

   void OnEnable()
   {
      Debug.Log("["+this+"] OnEnable called.");
      Init();
      sequenceInProgress = false;
      // Clearing sequenceRunOnce makes the countdown run again on every enable.
      if(!sequenceRanOnce || !sequenceRunOnce)
      {
         StartCoroutine("Sequence");
      }
      else
      {
         // When skipped, only the close button comes back on, because Init has just hidden all
         // other children.
         SkipSequence();
      }
   }

   void Init()
   {
      image = transform.Find("Image").gameObject;
      header = transform.Find("Header").gameObject;
      advertisementButton = transform.Find("AdvertisementButton").gameObject;
      advertisementSkipInSecondsButton = transform.Find("AdvertisementSkipInSecondsButton").gameObject;
      advertisementSkipInSecondsButtonText = advertisementSkipInSecondsButton.transform.Find("Text").GetComponent<Text>();
      advertisementSkipInSecondsButtonText.text = XLocalization.Get("SkipButtonText") + " " + nagTime.ToString() + "s";
      advertisementSkipButton = transform.Find("AdvertisementSkipButton").gameObject; 
      advertisementCloseButton = transform.Find("AdvertisementCloseButton").gameObject;
      brandingButton = transform.Find("BrandingButton").gameObject;  

      // Reset Buttons
      transform.parent.GetComponent<InterfaceScript>().SetUpButtonsInHierarchy(gameObject);

      // Deactivate all
      foreach(Transform child in transform) 
      {
         child.gameObject.SetActive(false);
      }
   }

   IEnumerator Sequence()
   {
      Debug.Log("["+this+"] Sequence started.");
      sequenceInProgress = true;

      // With showElements off, nothing is shown during the wait and only the close button appears
      // once it ends.
      if(showElements)
      {
         image.SetActive(true);
         header.SetActive(true);
         advertisementSkipInSecondsButton.SetActive(true);
         brandingButton.SetActive(false);
         advertisementButton.SetActive(true);
         advertisementSkipButton.SetActive(false);
      }

      yield return new WaitForSeconds(0.0001f);
      // Sequence waits here until the whole countdown has finished before it shows the close
      // button.
      yield return StartCoroutine(NagTimer());

      SkipSequence();
      Debug.Log("["+name+"] Sequence ended.");
   }

   void SkipSequence()
   {
      advertisementSkipInSecondsButton.SetActive(false);
      advertisementCloseButton.SetActive(true);
      sequenceInProgress = false;
      sequenceRanOnce = true;
   }

   IEnumerator NagTimer()
   {
      for(int i=0; i<nagTime; i++)
      {
         // The label counts down from nagTime to 1; with nagTime 5 it reads 5, 4, 3, 2, 1 at
         // one-second steps, and the loop ends after about five seconds.
         advertisementSkipInSecondsButtonText.text = XLocalization.Get("SkipButtonText") + " " + (nagTime-i).ToString() + "s";
         yield return new WaitForSeconds(1f);
      }
   }
}
