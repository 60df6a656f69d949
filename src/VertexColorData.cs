using System;

/// <summary>
/// Per-object vertex colour settings and the per-vertex colours built from them, four floats
/// (r, g, b, a) a vertex, so BinaryFormatter can store them in the saved vertex colour files.
/// </summary>
[Serializable]
public class VertexColorData {
  public float skyIntensity = 1f;
  public float shadowIntensity = 1f;

  public float[] skyLightColors;
  public float[] shadowColors;

  public void Dispose() {
    skyLightColors = null;
    shadowColors = null;
  }

}
