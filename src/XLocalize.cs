/*
 * Fills a Text, Image or RawImage on the same object from the XLocalization entry for Key when it
 * wakes. The components are checked in that order and only the first one present is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class XLocalize : MonoBehaviour
{
    public string Key;
    [HideInInspector] public string filePath;

    // Use this for initialization
    void Awake()
    {
        LoadKey();
    }

    // Use this for initialization
    void Start()
    {
    }
    
    public void LoadKey()
    {        
        if (GetComponent<Text>() != null)
            GetComponent<Text>().text = XLocalization.Get(gameObject, Key);
        else if (GetComponent<Image>() != null)
        {      
            // For images, Key's value names a file, joined to the object's "FilePath" entry to
            // form the Resources path loaded.
            filePath = XLocalization.Get(gameObject, "FilePath");
            Sprite newSprite = Resources.Load<Sprite>(filePath + XLocalization.Get(gameObject, Key));
            GetComponent<Image>().sprite = newSprite;
        }
        else if (GetComponent<RawImage>() != null)
        {
            filePath = XLocalization.Get(gameObject, "FilePath");
            Texture newTexture = Resources.Load<Texture>(filePath + XLocalization.Get(gameObject, Key));
            GetComponent<RawImage>().texture = newTexture;
        }
    }
}
