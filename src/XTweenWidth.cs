/*
 * Tweens a RectTransform's width (sizeDelta.x) between from and to through XTweener's hooks.
 * ChangeValue blends startWidth to endWidth, writes the result at once, and keeps it in value.
 * SetStartValue or SetEndValue swap one end for that stored width.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class XTweenWidth : XTweener
{    
    public float startWidth;
    public float from = 100;
    public float to = 0;
    public float endWidth;

    [HideInInspector] public string type;
    [HideInInspector] public float value;

    public override void SetValue()
    {        
        value = GetComponent<RectTransform>().sizeDelta.x;
        startWidth = from;
        endWidth = to;
    }

    public override void ChangeValue(float factor)
    {
        // Mathf.Lerp clamps factor to 0..1; from 100 to 0 at factor 0.25 gives 75.
        value = Mathf.Lerp(startWidth, endWidth, factor);
        ObjectType();
    }

    public override void ObjectType()
    {
        
        Vector2 newSize = GetComponent<RectTransform>().sizeDelta;
        newSize.x = value;
        GetComponent<RectTransform>().sizeDelta = newSize;
    }

    public override void SetStartValue()
    {
        // value holds the width last measured or tweened, so the tween resumes from where the
        // element is.
        startWidth = value;
        endWidth = to;
    }

    public override void SetEndValue()
    {
        startWidth = from;
        endWidth = value;
    }
}
