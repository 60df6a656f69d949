using UnityEngine;

/// <summary>
/// Colours the mesh of its object from a vertex bake: vertices whose normals face up take the sky
/// colour, those facing down the shadow colour, sideways ones half of each. Normals are the
/// mesh's own, in object space.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class VertexColorDataScript : MonoBehaviour
{
    public VertexColorData vertexColorData = new VertexColorData();

    /// <summary>
    /// Starts over with new data: default intensities and no colours.
    /// </summary>
    public void Initialize()
    {
        vertexColorData = new VertexColorData();
    }

    public void CreateSkyLightColors(Color aSkyColor)
    {
        Vector3[] normals = GetComponent<MeshFilter>().mesh.normals;
        vertexColorData.skyLightColors = new float[normals.Length * 4];

        for (int v = 0; v < normals.Length; v++)
        {
            float skyLight = UpFactor(normals[v]) * vertexColorData.skyIntensity;
            vertexColorData.skyLightColors[v * 4] = aSkyColor.r * skyLight;
            vertexColorData.skyLightColors[v * 4 + 1] = aSkyColor.g * skyLight;
            vertexColorData.skyLightColors[v * 4 + 2] = aSkyColor.b * skyLight;
            vertexColorData.skyLightColors[v * 4 + 3] = aSkyColor.a;
        }
    }

    public void CreateShadowColors(Color aShadowColor)
    {
        Vector3[] normals = GetComponent<MeshFilter>().mesh.normals;
        vertexColorData.shadowColors = new float[normals.Length * 4];

        for (int v = 0; v < normals.Length; v++)
        {
            float shadow = (1f - UpFactor(normals[v])) * vertexColorData.shadowIntensity;
            vertexColorData.shadowColors[v * 4] = aShadowColor.r * shadow;
            vertexColorData.shadowColors[v * 4 + 1] = aShadowColor.g * shadow;
            vertexColorData.shadowColors[v * 4 + 2] = aShadowColor.b * shadow;
            vertexColorData.shadowColors[v * 4 + 3] = aShadowColor.a;
        }
    }

    /// <summary>
    /// Sky light and shadow are added per vertex and clamped to 0..1; the alpha is the bake's sky
    /// alpha. The mesh must have a normal for every vertex.
    /// </summary>
    public void AssignColors(VertexBakeData aVertexBakeData)
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Color[] colors = new Color[mesh.vertices.Length];
        float[] sky = vertexColorData.skyLightColors;
        float[] shadow = vertexColorData.shadowColors;

        for (int v = 0; v < colors.Length; v++)
        {
            colors[v] = new Color(
                Mathf.Clamp01(sky[v * 4] + shadow[v * 4]),
                Mathf.Clamp01(sky[v * 4 + 1] + shadow[v * 4 + 1]),
                Mathf.Clamp01(sky[v * 4 + 2] + shadow[v * 4 + 2]),
                aVertexBakeData.skyColor.a);
        }

        mesh.colors = colors;
    }

    // 1 for a normal straight up, 0.5 sideways, 0 straight down.
    float UpFactor(Vector3 aNormal)
    {
        return Mathf.Clamp01(aNormal.y * 0.5f + 0.5f);
    }
}
