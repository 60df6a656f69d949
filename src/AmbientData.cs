/*
 * Holds one ambient lighting setup as a serializable object: ambient mode and color, sun light,
 * fog and vertex-color material settings. It also keeps runtime-only references to the sun and to
 * the materials it controls. Colors and angles are stored in private float arrays and exposed as
 * Color and Vector3 properties that convert on every get and set. StoreStandardMaterial and
 * GetVCMaterial create their lists on first use and give materials the current ambientColor as
 * emission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AmbientData {
  public enum AmbientModes {
    Color,
    Gradient,
    Skybox
  };

  public enum FogModes {
    Linear,
    Exponential,
    ExponentialSquared
  };

  [Header("Data")]
  public string name = "DefaultAmbient";

  public AmbientModes ambientMode;
  [Header("Ambient")]
  [SerializeField]
  private float[] AmbientColor = { 0.44f, 0.35f, 0.29f, 1f };

  /// <summary>
  /// Not serialized, so sun, sunLight and both material lists start null after loading until set at
  /// runtime.
  /// </summary>
  [NonSerialized]
  public GameObject sun;
  [NonSerialized]
  public Light sunLight;
  [Header("Sun")]
  [SerializeField]
  private float[] LightColor = { 1f, 1f, 1f, 1f };
  public float lightIntensity = 1;
  public bool shadows = true;
  public float shadowStrength = 1f;
  [SerializeField]
  private float[] EulerAngles = { 45f, 45f, 0f };

  [Header("Fog")]
  public bool fog = false;
  [SerializeField]
  private float[] FogColor = { 0.44f, 0.35f, 0.29f, 1f };
  public FogModes fogMode = FogModes.ExponentialSquared;
  public float density = 0.01f;
  public float startDistance;
  public float endDistance = 100f;

  [Header("Materials")]
  [NonSerialized]
  public List<Material> vcControlledMaterials;
  [NonSerialized]
  public List<Material> standardControlledMaterials;
  public float vcIntensity = 1f;
  public float vcOpacity = 1f;

  [Header("VertexBake")]
  public string vertexBakeData = "DefaultAmbient";


  /// <summary>
  /// Each get builds a new Color from the array, so editing the returned value changes nothing;
  /// assign the property to store a color.
  /// </summary>
  public Color ambientColor {
    get {
      return AmbientColor.ToColor();
    }
    set {
      AmbientColor = value.ToArray();
    }
  }

  public Color lightColor {
    get {
      return LightColor.ToColor();
    }
    set {
      LightColor = value.ToArray();
    }
  }

  public Vector3 eulerAngles {
    get {
      return EulerAngles.ToVector3();
    }
    set {
      EulerAngles = value.ToArray();
    }
  }

  public Color fogColor {
    get {
      return FogColor.ToColor();
    }
    set {
      FogColor = value.ToArray();
    }
  }


  public void StoreStandardMaterial(Material aMaterial) {
    if (standardControlledMaterials == null) {
      standardControlledMaterials = new List<Material>();
    }
    // Only materials on the three listed shaders, matched by exact name, are changed, and a
    // material already stored is skipped, so repeat calls for it do nothing.
    if (aMaterial.shader.name != "Standard" && aMaterial.shader.name != "Operation Desert Road/Players/Player" && aMaterial.shader.name != "Operation Desert Road/World/Simple Diffuse" || standardControlledMaterials.Contains(aMaterial)) {
      return;
    }
    aMaterial.SetColor("_Color", Color.white);
    // The emission uses ambientColor as it is at this call, with the main texture as emission map
    // over a white base color.
    aMaterial.SetColor("_EmissionColor", ambientColor);
    aMaterial.SetTexture("_EmissionMap", aMaterial.mainTexture);
    standardControlledMaterials.Add(aMaterial);
  }

  public Material GetVCMaterial(Material aMaterial) {
    if (vcControlledMaterials == null) {
      vcControlledMaterials = new List<Material>();
    }
    // Materials are cached by name: a source named "Rock" maps to "VCRock", and any later source
    // with that name gets the same cached material back.
    var vertexColorMaterialName = "VC" + aMaterial.name;
    foreach (var mat in vcControlledMaterials) {
      if (mat.name == vertexColorMaterialName) {
        return mat;
      }
    }
    // A cached material is returned as is, so ambientColor, vcIntensity and vcOpacity are only
    // applied when the material is first made here.
    var shader = Shader.Find("Operation Desert Road/World/Vertex Colors");
    var newMaterial = new Material(shader);
    newMaterial.name = vertexColorMaterialName;
    newMaterial.mainTexture = aMaterial.mainTexture;
    newMaterial.SetColor("_Color", Color.white);
    newMaterial.SetColor("_EmissionColor", ambientColor);
    newMaterial.SetFloat("_Intensity", vcIntensity);
    newMaterial.SetFloat("_Opacity", vcOpacity);
    vcControlledMaterials.Add(newMaterial);
    return newMaterial;
  }

}
