using UnityEngine;
using UnityEngine.UI;

public class XTweenColor : XTweener
{
    public Color startColor;
    public Color from = Color.white;
    public Color to = Color.white;
    public Color endColor;

    [HideInInspector] public Color value;

    /// <summary>
    /// Stores the graphic's current colour in value, then resets the tween to run from 'from' to 'to'.
    /// </summary>
    public override void SetValue()
    {
        value = GetComponent<Graphic>().color;
        startColor = from;
        endColor = to;
    }

    public override void ChangeValue(float factor)
    {
        value = Color.Lerp(startColor, endColor, factor);
        ObjectType();
    }

    public override void ObjectType()
    {
        GetComponent<Graphic>().color = value;
    }
}
