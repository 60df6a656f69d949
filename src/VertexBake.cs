using UnityEngine;

/// <summary>
/// Holds the current vertex bake preset and colours every VertexColorDataScript in the scene
/// with it.
/// </summary>
public static class VertexBake
{
    public static VertexBakeData currentVertexBakeData = null;

    /// <summary>
    /// Presets are JSON text assets stored under Resources/Data/VertexBake, named after the
    /// preset. The AmbientScript gets the same data, since its Update pushes its own field back
    /// every frame.
    /// </summary>
    public static void Set(string aVertexBakeDataString)
    {
        TextAsset newVertexBakeJson = Resources.Load<TextAsset>("Data/VertexBake/" + aVertexBakeDataString);
        currentVertexBakeData = JsonUtility.FromJson<VertexBakeData>(newVertexBakeJson.text);
        Ambient.ambientScript.vertexBakeData = currentVertexBakeData;

        Debug.Log("[VertexBake] Set(). " + currentVertexBakeData.name);

        Bake();
    }

    /// <summary>
    /// Each object keeps its own sky and shadow intensity; only the colours are rebuilt.
    /// </summary>
    public static void Bake()
    {
        VertexColorDataScript[] vertexColorDataScripts = GameObject.FindObjectsOfType<VertexColorDataScript>();

        foreach (VertexColorDataScript data in vertexColorDataScripts)
        {
            data.CreateSkyLightColors(currentVertexBakeData.skyColor);
            data.CreateShadowColors(currentVertexBakeData.shadowColor);
            data.AssignColors(currentVertexBakeData);
        }
    }
}
