/*
 * Makes a UI image blink by switching between its first sprite and a shared "ButtonBlink" sprite
 * once a second, starting each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ButtonBlink : MonoBehaviour 
{
   private Image image;
   private Sprite originalSprite;
   private Sprite newSprite;

   void Awake()
   {
      image = transform.GetComponent<Image>();
      originalSprite = image.sprite;
      newSprite = InterfaceScript.instance.GetSprite("ButtonBlink");
   }

   void OnEnable()
   {
      StartCoroutine(CycleSequence());
   }

   IEnumerator CycleSequence()
   {
      // 99 switches stop the blink after about 99 seconds, on the sprite opposite the one shown at
      // the start.
      for(int i=0; i<99; i++)
      {
         yield return new WaitForSeconds(1f);
         image.sprite = (image.sprite == originalSprite) ? newSprite : originalSprite;
      }
   }
}
