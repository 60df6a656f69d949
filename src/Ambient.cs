/*
 * Loads a named ambient preset and applies it to the scene. Load resolves a name against the
 * campaign's ambient list and deserializes the JSON found under Resources at Data/Ambient. Set
 * copies the previous preset's controlled-material lists into the new one. It then pushes the
 * preset into RenderSettings ambient and fog, a directional "Sun" light, the controlled materials'
 * emission and VertexBake. All of this state is shared through static fields, and the scene holder
 * "_Ambient" with its AmbientScript is found or created lazily by Initialize on the first Set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public static class Ambient
{
    /// <summary>
    /// Scene object named "_Ambient"; it carries AmbientScript and becomes the parent of the Sun
    /// light.
    /// </summary>
    public static GameObject parentObject;
    public static AmbientScript ambientScript;
    public static bool initialized = false;

    /// <summary>
    /// Last preset applied; its material lists are carried into the next preset passed to Set.
    /// </summary>
    public static AmbientData currentAmbientData = null;

    public static void Initialize()
    {
        if (initialized)
            return;

        // An existing "_Ambient" gets no component added here, so GetComponent below reads
        // AmbientScript from whatever that object already carries.
        parentObject = GameObject.Find("_Ambient");

        if (parentObject == null)
        {
            parentObject = new GameObject("_Ambient");
            parentObject.AddComponent<AmbientScript>();
        }

        ambientScript = parentObject.GetComponent<AmbientScript>();

        initialized = true;

        Debug.Log("[Ambient] Available...");
    }

    /// <summary>
    /// The new preset holds only a name, so the scene is set from AmbientData's default field
    /// values.
    /// </summary>
    public static AmbientData New(string anAmbientDataName)
    {
        AmbientData newAmbientData = new AmbientData();
        newAmbientData.name = anAmbientDataName;
        Set(newAmbientData);
        return newAmbientData;
    }

    /// <summary>
    /// The name passes through Load's resolution, so the preset applied may differ from the one
    /// requested.
    /// </summary>
    public static void Set(string anAmbientDataString)
    {
        Set(Load(anAmbientDataString));
    }

    public static void Set(AmbientData anAmbientData)
    {
        if (!initialized)
            Initialize();        

        // Registered materials survive a preset change: a non-null previous list is copied into a
        // new list and replaces whatever list the incoming preset had.
        if (currentAmbientData != null)
        {
            if (currentAmbientData.standardControlledMaterials != null)
            {
                anAmbientData.standardControlledMaterials = new List<Material>(currentAmbientData.standardControlledMaterials);
            }

            if (currentAmbientData.vcControlledMaterials != null)
            {
                anAmbientData.vcControlledMaterials = new List<Material>(currentAmbientData.vcControlledMaterials);
            }
        }

        currentAmbientData = anAmbientData;
        // AmbientScript.Update copies this field back into currentAmbientData every frame while
        // pushBackToAmbient is set, so the two must match.
        ambientScript.ambientData = currentAmbientData;
        RenderSettings.ambientLight = currentAmbientData.ambientColor;

        // The Sun is found by name or created with a Light, and either way is reconfigured and
        // reparented under "_Ambient".
        GameObject sunGameObject = GameObject.Find("Sun");
        if (sunGameObject == null)
        {
            sunGameObject = new GameObject("Sun");
            sunGameObject.AddComponent<Light>();
        }

        Light sunLight = sunGameObject.GetComponent<Light>();

        sunLight.type = LightType.Directional;

        sunLight.shadows = currentAmbientData.shadows ? LightShadows.Hard : LightShadows.None;
        // With shadows off, shadowStrength keeps whatever value the light already had.
        if (currentAmbientData.shadows)
            sunLight.shadowStrength = currentAmbientData.shadowStrength;

        sunLight.intensity = currentAmbientData.lightIntensity;

        sunLight.shadowNormalBias = 0.0f;

        sunLight.color = currentAmbientData.lightColor;
        // Lights every layer but PlayerSelect; if that layer were 8, the mask would be ~256, every
        // bit set except bit 8.
        sunLight.cullingMask = ~(1 << LayerMask.NameToLayer("PlayerSelect"));
        sunLight.renderMode = LightRenderMode.Auto;

        sunGameObject.transform.eulerAngles = currentAmbientData.eulerAngles;

        sunGameObject.transform.parent = parentObject.transform;

        currentAmbientData.sun = sunGameObject;
        currentAmbientData.sunLight = sunLight;

        RenderSettings.fog = currentAmbientData.fog;

        // With fog off, colour, mode and distances in RenderSettings keep their previous values.
        if (currentAmbientData.fog)
        {
            RenderSettings.fogColor = currentAmbientData.fogColor;

            // No default branch, so an unmatched mode leaves fogMode unchanged.
            switch (currentAmbientData.fogMode)
            {
                case AmbientData.FogModes.Exponential:
                    RenderSettings.fogMode = FogMode.Exponential;
                    break;
                case AmbientData.FogModes.Linear:
                    RenderSettings.fogMode = FogMode.Linear;
                    break;
                case AmbientData.FogModes.ExponentialSquared:
                    RenderSettings.fogMode = FogMode.ExponentialSquared;
                    break;                
            }

            RenderSettings.fogDensity = currentAmbientData.density;
            RenderSettings.fogStartDistance = currentAmbientData.startDistance;
            RenderSettings.fogEndDistance = currentAmbientData.endDistance;
        }

        if (currentAmbientData.standardControlledMaterials != null)
        {
            // One null entry empties the whole list, so none of its materials get updated on this
            // call or later until the list is filled again.
            if (currentAmbientData.standardControlledMaterials.Contains(null))
            {
                currentAmbientData.standardControlledMaterials.Clear();
            }

            foreach (Material m in currentAmbientData.standardControlledMaterials)
            {
                m.SetColor("_EmissionColor", currentAmbientData.ambientColor);
            }
        }

        if (currentAmbientData.vcControlledMaterials != null)
        {
            if (currentAmbientData.vcControlledMaterials.Contains(null))
            {
                currentAmbientData.vcControlledMaterials.Clear();
            }

            foreach (Material m in currentAmbientData.vcControlledMaterials)
            {
                m.SetColor("_EmissionColor", currentAmbientData.ambientColor);
                m.SetFloat("_Intensity", currentAmbientData.vcIntensity);
                m.SetFloat("_Opacity", currentAmbientData.vcOpacity);
            }
        }

        // This is a shared asset loaded from Resources, so the tint reaches every user of that
        // material.
        Material particleMaterial = Resources.Load<Material>("Materials/Effects/ParticleShaded_Material");
        particleMaterial.SetColor("_EmissionColor", currentAmbientData.ambientColor);

        VertexBake.Set(currentAmbientData.vertexBakeData);
    }

    public static void Clear()
    {
    }

    /// <summary>
    /// "DefaultAmbientEditor" is let through even though RandomAmbient never picks it; any other
    /// name not in the campaign list is swapped for a random one.
    /// </summary>
    public static string CheckAmbient(string anAmbientDataString)
    {
        if (anAmbientDataString == "DefaultAmbientEditor")
            return anAmbientDataString;

        List<string> resourceAmbientList = new List<string>(Campaign.dataList.ambients);

        if (!resourceAmbientList.Contains(anAmbientDataString))
        {
            return RandomAmbient();
        }
        else
        {
            return anAmbientDataString;
        }
    }

    public static string RandomAmbient()
    {
        // The copy lets the editor default be removed without changing the campaign list. With
        // four names, one of them the default, three remain and Random.Range(0, 3) returns index
        // 0, 1 or 2.
        List<string> resourceAmbientList = new List<string>(Campaign.dataList.ambients);
        resourceAmbientList.Remove("DefaultAmbientEditor");
        return resourceAmbientList[Random.Range(0, resourceAmbientList.Count)];
    }

    public static AmbientData Load(string anAmbient)
    {
        // Order matters: null becomes the campaign default. In play mode on a non-custom level
        // with randomAmbient set, any name is replaced by a random one. Last, the name is checked
        // against the list.
        if (anAmbient == null)
            anAmbient = Campaign.campaignData.defaultAmbient;

        if (Application.isPlaying && Campaign.campaignData.randomAmbient && !Level.currentLevel.isCustom)
            anAmbient = RandomAmbient();

        anAmbient = CheckAmbient(anAmbient);

        TextAsset newAmbientJson = Resources.Load<TextAsset>("Data/Ambient/" + anAmbient);
        return JsonUtility.FromJson<AmbientData>(newAmbientJson.text);
    }
}
