using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mission being played: Retry builds it from blocks laid one after another along z, with the
/// player at the start and a camera following it; Start runs it and Complete ends it.
/// </summary>
public static class Mission {

  public enum Worlds {
    Desert,
    Bonus
  }
  // Block.AddBlocks matches these names against the block file names, e.g. "RoadA".
  public enum Settings {
    Road,
    Village,
    Oasis,
    Canyon
  }

  public static MissionData currentMissionData = new MissionData();
  public static bool active;
  public static bool missionBuilt;
  public static int enemiesBuilt;

  // Blocks are this long and centred on their position, so the finish that BlockData.Last puts 32
  // units ahead sits at the far end of the last block.
  static float blockLength = 64f;
  static List<BlockData> builtBlocks = new List<BlockData>();


  public static void Start() {
    active = true;
    Debug.Log("[Mission] Start(). Mission " + currentMissionData.number + " started.");
  }

  public static void Retry() {
    Retry(true);
  }

  /// <summary>
  /// Clears what the last build made; with aRebuild the mission is built again.
  /// </summary>
  public static void Retry(bool aRebuild) {
    Clear();
    if (aRebuild) {
      Build();
    }
  }

  public static void Complete() {
    active = false;
    Debug.Log("[Mission] Complete(). Mission " + currentMissionData.number + " complete.");
    InterfaceScript.instance.SetPanelActive("GamePanel", false);
    InterfaceScript.instance.SetPanelActive("ResultsPanel", true);
  }

  /// <summary>
  /// Players.currentPlayer keeps pointing at the removed player, so the game over panel can still
  /// read its score.
  /// </summary>
  static void Clear() {
    active = false;
    missionBuilt = false;
    enemiesBuilt = 0;
    foreach (var blockData in builtBlocks) {
      blockData.DestroyBlock();
    }
    builtBlocks.Clear();
    Players.Reset();
    Cameras.Reset();
  }

  static void Build() {
    SelectLevel();
    var blocks = Block.AddBlocks(currentMissionData.world, currentMissionData.blockAmount);
    for (var i = 0; i < blocks.Count; i++) {
      var textAsset = Resources.Load<TextAsset>("Data/Blocks/" + blocks[i]);
      var blockData = JsonUtility.FromJson<BlockData>(textAsset.text);
      // LoadVertexColors finds the saved colours from this name.
      blockData.fileName = blocks[i] + ".bytes";
      // A single block is the last one, so the mission always has its finish.
      var type = BlockData.Types.Normal;
      if (i == blocks.Count - 1) {
        type = BlockData.Types.Last;
      } else if (i == 0) {
        type = BlockData.Types.First;
      }
      blockData.Initialize(type);
      blockData.block.transform.position = new Vector3(0f, 0f, i * blockLength);
      foreach (var entity in blockData.entities) {
        if (entity.type == Block.Entities.Enemies || entity.type == Block.Entities.Soldiers) {
          enemiesBuilt++;
        }
      }
      builtBlocks.Add(blockData);
    }
    var player = Players.Create(User.details.player);
    player.transform.position = builtBlocks[0].block.transform.position;
    Cameras.Create(player.gameObject);
    Cameras.Enable();
    missionBuilt = true;
    Debug.Log("[Mission] Retry(). Mission " + currentMissionData.number + " built with " + blocks.Count + " blocks and " + enemiesBuilt + " enemies.");
  }

  /// <summary>
  /// The level of User.progress.lastSelectedLevel becomes current; one not played before is added
  /// to the user's levels.
  /// </summary>
  static void SelectLevel() {
    foreach (var level in User.progress.levels) {
      if (level.number == User.progress.lastSelectedLevel) {
        Level.currentLevel = level;
        return;
      }
    }
    Level.currentLevel = new LevelData();
    Level.currentLevel.number = User.progress.lastSelectedLevel;
    User.progress.levels.Add(Level.currentLevel);
  }
}
