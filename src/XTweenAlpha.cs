using UnityEngine;
using UnityEngine.UI;

public class XTweenAlpha : XTweener
{
    public float startAlpha;
    public float from = 0;
    public float to = 1;
    public float endAlpha;

    [HideInInspector] public float value;

    /// <summary>
    /// Stores the graphic's current alpha in value, then resets the tween to run from 'from' to 'to'.
    /// </summary>
    public override void SetValue()
    {
        value = GetComponent<Graphic>().color.a;
        startAlpha = from;
        endAlpha = to;
    }

    public override void ChangeValue(float factor)
    {
        value = Mathf.Lerp(startAlpha, endAlpha, factor);
        ObjectType();
    }

    public override void ObjectType()
    {
        // Only the alpha changes, so the graphic keeps its colour.
        Color newColor = GetComponent<Graphic>().color;
        newColor.a = value;
        GetComponent<Graphic>().color = newColor;
    }
}
