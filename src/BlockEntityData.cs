using UnityEngine;

/// <summary>
/// One entity of a block: its prefab (a path under Prefabs/), its name, where it sits in the block
/// and, for pickups, what it gives. Position and rotation are kept as float arrays, the way
/// AmbientData keeps its values.
/// </summary>
[System.Serializable]
public class BlockEntityData {
  public string name = "Entity";
  public Block.Entities type;
  public string prefab = string.Empty;
  public float[] position = { 0f, 0f, 0f };
  public float[] rotation = { 0f, 0f, 0f };
  public PickUps.Types pickUpType;
  public int pickUpValue = 1;

  /// <summary>
  /// Builds the entity into aBlock at its local position and rotation. Pickups get a PickUpScript
  /// with this data's type and value, as Cameras.Create adds CameraScript to its prefab.
  /// </summary>
  public void Initialize(GameObject aBlock, BlockData.Types aType, bool aPreview) {
    var entity = Loader.LoadGameObject(prefab);
    entity.name = name;
    entity.transform.parent = aBlock.transform;
    entity.transform.localPosition = position.ToVector3();
    entity.transform.localEulerAngles = rotation.ToVector3();
    if (type == Block.Entities.PickUps) {
      var pickUp = entity.AddComponent<PickUpScript>();
      pickUp.type = pickUpType;
      pickUp.value = pickUpValue;
    }
  }
}
