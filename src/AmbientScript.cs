/*
 * Holds the ambient and vertex-bake data for the scene, and in edit mode as well as at runtime
 * copies them back into the static Ambient and VertexBake state every frame while each push flag
 * is true.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AmbientScript : MonoBehaviour
{
    [HideInInspector] public AmbientData ambientData;
    [HideInInspector] public VertexBakeData vertexBakeData;

    private bool initialized = false;

    [HideInInspector] public bool pushBackToAmbient = true;
    [HideInInspector] public bool pushBackToVertexBake = true;

    [HideInInspector]
    public static AmbientScript instance { get; private set; }

    void Awake()
    {
        if (initialized)
            return;

        // Each component sets instance once in its own Awake, so the last one to awake is the one
        // kept.
        instance = this;

        initialized = true;
    }

    void Update()
	{
        if (pushBackToAmbient)
        {
            Ambient.currentAmbientData = ambientData;
        }

        if (pushBackToVertexBake)
        {
            VertexBake.currentVertexBakeData = vertexBakeData;
        }
	}

    public void Bake()
    {
        VertexBake.Bake();
    }    
}
