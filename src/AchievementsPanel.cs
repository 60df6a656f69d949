/*
 * Builds and shows a scrollable list of the user's achievements each time the panel is enabled.
 * OnEnable calls Init, which finds the child objects, loads the row prefab, rebuilds the rows from
 * User data and hides every child. Then either the Sequence coroutine shows the background and
 * header one short step apart, or the panel skips straight to SkipSequence, which shows all
 * children and applies showBrandingButton. Update then shows or hides the scrollbar on mobile or
 * in the editor, based on screen shape.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class AchievementsPanel : MonoBehaviour
{
   /// <summary>
   /// Stays true only while the coroutine runs; OnEnable clears it in case a disable stopped the
   /// coroutine before it finished.
   /// </summary>
   [HideInInspector] public bool sequenceInProgress;
   /// <summary>
   /// Once set by SkipSequence, later enables show the panel at once without the step-by-step
   /// reveal.
   /// </summary>
   [HideInInspector] public bool sequenceRanOnce;

   public bool showBrandingButton;

   private GameObject header;
   private GameObject background;	
   private GameObject brandingButton;  
   private GameObject scrollBar;

   private GameObject achievements;
   private GameObject originalAchievement;
   private GameObject achievement;
   private Image achievementIcon;
   private GameObject achievementTextBackground;
   private Text achievementHeaderText;
   private Text achievementDescriptionText;
   private Text achievementProgressText;

   public bool sequenceRunOnce = true;				// Only run sequence once per Panel to show more prominently
   public bool sequenceSkippable = true;			// Allow to skip sequence using button click

   void OnEnable()
   {
      Debug.Log("["+this+"] OnEnable called.");
      Init();
      sequenceInProgress = false;
      // The reveal also needs Game.details.showGetReady; when that is false, every enable goes
      // straight to the fully shown panel.
      if(!sequenceRanOnce && Game.details.showGetReady)
      {
         StartCoroutine("Sequence");
      }
      else
      {
         SkipSequence();
      }
   }

   void Init()
   {
      header = transform.Find("Header").gameObject;
      background = transform.Find("Background").gameObject;	
      brandingButton = transform.Find("BrandingButton").gameObject;  
      scrollBar = transform.Find("AchievementsContainer/Scrollbar").gameObject;  

      // The row container is found by name anywhere in the scene, not under this panel.
      achievements = GameObject.Find("Achievements");
      originalAchievement = Resources.Load("Prefabs/2D/Achievement_Prefab") as GameObject;
      if(originalAchievement == null){ Debug.LogWarning("["+this+"] Prefabs/2D/Achievement_Prefab not loaded!"); }

      // The rows must be built before the loop below, so new rows under this panel start hidden
      // with the rest until SkipSequence shows them.
      UpdateAchievements();

      // Reset Buttons
      InterfaceScript.instance.SetUpButtonsInHierarchy(gameObject);

      // Deactivate all
      foreach(Transform child in transform) 
      {
         child.gameObject.SetActive(false);
      }
   }

   IEnumerator Sequence()
   {
      sequenceInProgress = true;

      background.SetActive(true);
      yield return new WaitForSeconds(0.01f);
      header.SetActive(true);
      yield return new WaitForSeconds(0.01f);    

      // SkipSequence turns every child on again, including the background and header already
      // shown.
      SkipSequence();
   }

   void SkipSequence()
   {
      // Activate all
      foreach(Transform child in transform) 
      {
         child.gameObject.SetActive(true);
      }

      // Runs after the activate-all loop, so the branding button stays hidden unless
      // showBrandingButton is set.
      brandingButton.SetActive(showBrandingButton);

      sequenceInProgress = false;
      sequenceRanOnce = true;
   }

   void UpdateAchievements()
   {
      // Destroy all children to avoid doubling on orientation change
      foreach(Transform child in achievements.transform) {
         Destroy(child.gameObject);
      }

      if(User.achievementData.achievements == null){ Debug.Log("[AchievementsPanel] UpdateAchievements called, but there are NO achievements. Check if they are set up correctly in _Game!"); return; }

      // Local Variables
      GameObject g;
      // Row spacing comes from the prefab's own height, so a taller prefab spreads the rows with
      // no code change.
      float height = originalAchievement.GetComponent<RectTransform>().rect.height;

      // Loop through all achievements
      for(int i=0; i<User.userData.achievementData.achievements.Count; i++)
      {
         g = Instantiate(originalAchievement, transform.position, transform.rotation);           
         g.name = "Achievement" + (i +1).ToString();
         g.transform.SetParent(achievements.transform);
         // Rows stack downward from the container's origin; with a height of 100, the third row (i
         // = 2) sits at y = -200.
         g.transform.localPosition = new Vector3(0, -(i * height), 0);
         g.transform.localScale = Vector3.one;
         g.SetActive(true);
         achievementTextBackground = g.transform.Find("TextBackground").gameObject;
         achievementHeaderText = achievementTextBackground.transform.Find("HeaderText").GetComponent<Text>();
         achievementHeaderText.text = XLocalization.Get(User.userData.achievementData.achievements[i].headerKey).ToUpper();
         achievementDescriptionText = achievementTextBackground.transform.Find("DescriptionText").GetComponent<Text>();
         achievementDescriptionText.text = XLocalization.Get(User.userData.achievementData.achievements[i].descriptionKey);
         achievementProgressText = achievementTextBackground.transform.Find("ProgressText").GetComponent<Text>();
         achievementProgressText.text = XLocalization.Get("ProgressText") + ": " + User.userData.achievementData.achievements[i].progress.ToString() + " / " + User.userData.achievementData.achievements[i].limit.ToString();
         achievementIcon = g.transform.Find("IconBackground/Icon").GetComponent<Image>();
         // Completed achievements show the icon in its own colours (white tint); unfinished ones
         // are tinted black.
         achievementIcon.color = User.userData.achievementData.achievements[i].completed ? Color.white : Color.black;
      }
      // Resize achievements container
      achievements.GetComponent<RectTransform>().sizeDelta = new Vector2(500, height * User.userData.achievementData.achievements.Count);
   }

   void Update()
   {
      // On other platforms the scrollbar keeps the state set by SkipSequence.
      if(Game.platform.isMobile || Application.isEditor)
      {
         HideScrollBarOnRatio();
      }
   }

   void HideScrollBarOnRatio()
   {
      float ratio = (float)Screen.width / Screen.height;
      float nonCompliantRatio = 0.6667f;

      // A 720x1280 portrait screen gives 0.5625, which is at or below the limit, so the scrollbar
      // hides; 1280x720 gives about 1.78, so it shows.
      if(ratio <= nonCompliantRatio)
      {
         scrollBar.SetActive(false);
      }
      else
      {
         scrollBar.SetActive(true);
      }
   }
 }
