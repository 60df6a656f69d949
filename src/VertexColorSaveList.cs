using System;
using System.Collections.Generic;

/// <summary>
/// The saved vertex colours of one block, read with BinaryFormatter from
/// Data/Blocks/SavedVertexColors/&lt;block&gt;VertexColors.
/// </summary>
[Serializable]
public class VertexColorSaveList {
  public List<VertexColorSaveData> vertexColorSaveData = new List<VertexColorSaveData>();
}
