using System;

/// <summary>
/// One saved object: BlockData matches it to a VertexColorDataScript by name and world position.
/// </summary>
[Serializable]
public class VertexColorSaveData {
  public string name;
  public float[] position;
  public VertexColorData vertexColorData;
}
