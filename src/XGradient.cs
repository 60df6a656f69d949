/*
 * Tints a UI graphic's mesh with a vertical gradient, bottomColor at the lowest vertex to topColor
 * at the highest. Before each rebuild it takes the current colour from an XTweenColor on the same
 * object and the alpha from an XTweenAlpha, so tweens drive the gradient.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class XGradient : BaseMeshEffect
{
    [SerializeField] private Color32 topColor = Color.white;
    [SerializeField] private Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper aHelper)
    {

        if (GetComponent<XTweenColor>() != null)
            topColor = GetComponent<XTweenColor>().value;

        if (GetComponent<XTweenAlpha>() != null)
        {
            // The tween's alpha goes onto both ends, so the whole gradient fades together.
            Color newColor = topColor;
            newColor.a = GetComponent<XTweenAlpha>().value;
            topColor = newColor;
            newColor = bottomColor;
            newColor.a = GetComponent<XTweenAlpha>().value;
            bottomColor = newColor;
        }

        if (!IsActive())
            return;

        List<UIVertex> vertexList = new List<UIVertex>();

        aHelper.GetUIVertexStream(vertexList);

        int count = vertexList.Count;
        if (count == 0)
            return;

        float bottomY, topY, y;
        int i;
        float uiElementHeight, dy;
        int index;      
        UIVertex vt;
        bottomY = vertexList[0].position.y;
        topY = vertexList[0].position.y;

        // Both extremes start from vertex 0, so each later vertex needs only one of the two
        // comparisons.
        for (i = 1; i < count; i++)
        {
            y = vertexList[i].position.y;
            if (y > topY)
            {                
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        uiElementHeight = topY - bottomY;

        for (index = 0; index < count; index++)
        {
            vt = vertexList[index];
            // With bottomY -50 and topY 50, a vertex at y 0 gets t = 0.5, halfway between the two
            // colours.
            vt.color = Color32.Lerp(bottomColor, topColor, (vt.position.y - bottomY) / uiElementHeight);
            vertexList[index] = vt;
        }

        aHelper.Clear();
        // GetUIVertexStream returns one vertex per triangle corner, which is the layout this call
        // expects.
        aHelper.AddUIVertexTriangleStream(vertexList);
    }

}
