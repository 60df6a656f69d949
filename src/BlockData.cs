/*
 * Describes one level block, with its prefab name, grid size and entity list, and builds it into a
 * GameObject. Initialize loads the prefab through Loader and destroys its children except water.
 * It then builds the entities allowed for the block type, applies saved vertex colors, adds a
 * finish marker for the last block and strips components for editor previews. SaveVertexColors and
 * LoadVertexColors share a binary file named after fileName and match objects by name and world
 * position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public class BlockData {

  public enum Types {
    Normal,
    First,
    Last,
    Scenery,
  };

  //Unity editor friendly
  [HideInInspector]
  public bool preview = false;


  [ReadOnly]
  public string blockPrefab;

  [HideInInspector]
  public string fileName = string.Empty;

  [ReadOnly]
  public float[] gridSize = { 4f, 4f };

  [ReadOnly]
  public List<BlockEntityData> entities = new List<BlockEntityData>();

  [System.NonSerialized]
  GameObject Block;
  public GameObject block {
    get {
      return Block;
    }
    set{
      Block = value;
    }
  }
  [System.NonSerialized]
  bool Initialized;


  Types type;

  public bool initialized {
    get {
      return Initialized;
    }
  }

  bool gridSizeFoldout = false;


  public GameObject Initialize() {
    return Initialize(Types.Normal, false);
  }

  public GameObject Initialize(bool aPreview) {
    return Initialize(Types.Normal, aPreview);
  }

  public GameObject Initialize(Types aType) {
    return Initialize(aType, false);
  }

  /// <summary>
  /// An empty blockPrefab returns null before any state changes. Children are cleared before
  /// entities are built so the new entities survive. Vertex colors are loaded after that, so any
  /// VertexColorDataScript the entities add can be matched.
  /// </summary>
  public GameObject Initialize(Types aType, bool aPreview) {
    if (blockPrefab == string.Empty) {
      return null;
    }
    type = aType;
    preview = aPreview;
    Block = Loader.LoadGameObject("Blocks/" + blockPrefab);
    RemoveExistingContent();

    if (type == Types.Scenery) {
      BuildSceneryEntities();
    } else {
      BuildEntities();
    }
    LoadVertexColors();
    if (type == Types.First) {
      First();
    }
    if (type == Types.Last) {
      Last();
    }
    // A preview in the editor keeps only the listed component types and the two audio components,
    // matched by exact type name; every other component on the block and its children is destroyed
    // at once.
    if (aPreview && Application.isEditor) {
      var components = new List<string> { "Transform", "MeshFilter", "MeshRenderer", "MeshCollider", "VertexColorDataScript" };
      var allComponents = block.GetComponentsInChildren(typeof(Component));
      foreach (var component in allComponents) {
        var componentName = component.GetType().Name;
        if (componentName == "AudioSource" || componentName == "RandomAudioClip") {
          continue;
        }
        if (!components.Contains(componentName)) {
          GameObject.DestroyImmediate(component);
        }
      }
    }
    Initialized = true;
    return block;
  }

  public void RemoveExistingContent() {
    // Walks the children from last to first so immediate destruction does not shift indices still
    // to visit; children whose name contains "Water" are kept.
    var childCount = block.transform.childCount - 1;
    Transform child;
    for (int c = childCount; c >= 0; c--) {
      child = block.transform.GetChild(c);
      if (child == block.transform || child.name.Contains("Water")) {
        continue;
      }
      if (Application.isEditor) {
        GameObject.DestroyImmediate(child.gameObject);
      } else {
        GameObject.Destroy(child.gameObject);
      }
    }
  }

  void BuildEntities() {
    foreach (var entity in entities) {
      entity.Initialize(Block, type, preview);
    }
  }

  /// <summary>
  /// Scenery blocks build only Misc, Foliage and Buildings entities; the rest of the list is
  /// skipped.
  /// </summary>
  void BuildSceneryEntities() {
    foreach (var entity in entities) {
      if (entity.type == global::Block.Entities.Misc || entity.type == global::Block.Entities.Foliage || entity.type == global::Block.Entities.Buildings) {
        entity.Initialize(Block, type, preview);
      }
    }
  }

  void First() {
  }

  void Last() {
    //Block end as it could not be in the designer
    var endPosition = Loader.LoadGameObject("Helpers/Finish_Prefab");
    endPosition.transform.parent = block.transform;
    endPosition.transform.Translate(0f, 0f, 32f);
  }

  /// <summary>
  /// blockPrefab is emptied, so a later Initialize returns null until a prefab name is set again.
  /// </summary>
  public void Clear() {
    blockPrefab = string.Empty;

    if (Application.isEditor) {
      GameObject.DestroyImmediate(block);
    } else {
      GameObject.Destroy(block);
    }

    block = null;
    Initialized = false;
  }

  //Save vertex color data, the counterpart of LoadVertexColors: each VertexColorDataScript of the
  //built block by name and world position, to the file LoadVertexColors finds from fileName.
  public void SaveVertexColors() {
    VertexColorSaveList vertexColorSaveData = new VertexColorSaveList();
    foreach (var data in block.GetComponentsInChildren<VertexColorDataScript>()) {
      vertexColorSaveData.vertexColorSaveData.Add(new VertexColorSaveData { name = data.gameObject.name, position = data.transform.position.ToArray(), vertexColorData = data.vertexColorData });
    }
    var folder = Application.dataPath + "/Project Assets/Resources/Data/Blocks/SavedVertexColors";
    Directory.CreateDirectory(folder);
    // The file is named from fileName without folder or extension: "Desert/Block01.bytes" becomes
    // "Block01VertexColors.bytes", the name LoadVertexColors looks up.
    using (FileStream fs = File.Create(folder + "/" + Path.GetFileNameWithoutExtension(fileName) + "VertexColors.bytes")) {
      new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fs, vertexColorSaveData);
    }
  }

  //Load vertex color data
  public void LoadVertexColors() {
    if (fileName == string.Empty) {
      return;
    }
    // fileName must contain a '/'; the text after the first '/' and before its first '.' is used,
    // so "Desert/Block01.bytes" gives "Block01VertexColors".
    var name = fileName.Split(new char[] { '/' })[1];

    name = name.Split(new char[] { '.' })[0];
    name += "VertexColors";
    TextAsset file = Resources.Load("Data/Blocks/SavedVertexColors/" + name) as TextAsset; // Don't use file extension
    if (file == null) {
      return;
    }
    VertexColorSaveList vertexColorSaveData = Deserialize(file);
    Resources.UnloadAsset(file);



    var vertexData = block.GetComponentsInChildren<VertexColorDataScript>();
    foreach (var data in vertexData) {
      foreach (var savedData in vertexColorSaveData.vertexColorSaveData) {
        // Positions are compared in world space, so objects placed elsewhere than when saved get
        // no colors. VertexBake.currentVertexBakeData must be set before a block is initialized.
        if (savedData.name == data.gameObject.name && data.transform.position == savedData.position.ToVector3()) {
          data.Initialize();
          data.vertexColorData.skyIntensity = savedData.vertexColorData.skyIntensity;
          data.vertexColorData.shadowIntensity = savedData.vertexColorData.shadowIntensity;
          data.CreateSkyLightColors(VertexBake.currentVertexBakeData.skyColor);
          data.CreateShadowColors(VertexBake.currentVertexBakeData.shadowColor);
          data.AssignColors(VertexBake.currentVertexBakeData);
          savedData.vertexColorData.Dispose();
        }
      }
    }

  }

  VertexColorSaveList Deserialize(TextAsset aTextAsset) {
    VertexColorSaveList saveData = null;
    using (MemoryStream ms = new MemoryStream(aTextAsset.bytes)) {
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      saveData = (VertexColorSaveList)bf.Deserialize(ms);
    }
    return saveData;
  }

  public void DestroyBlock() {
    Clear();
  }

}
