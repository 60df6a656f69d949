using System;
using UnityEngine;

/// <summary>
/// A vertex bake preset: the colours that VertexColorDataScript mixes into its mesh. Colours are
/// kept as float arrays, as AmbientData keeps them, and converted on each access.
/// </summary>
[Serializable]
public class VertexBakeData {
  public string name = "DefaultAmbient";

  [SerializeField]
  private float[] SkyColor = { 1f, 0.95f, 0.85f, 1f };
  [SerializeField]
  private float[] ShadowColor = { 0.35f, 0.3f, 0.4f, 1f };


  public Color skyColor {
    get {
      return SkyColor.ToColor();
    }
    set {
      SkyColor = value.ToArray();
    }
  }

  public Color shadowColor {
    get {
      return ShadowColor.ToColor();
    }
    set {
      ShadowColor = value.ToArray();
    }
  }

}
