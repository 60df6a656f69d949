/*
 * Picks random block names for a world and returns them as "World/block" paths.
 * ClearForBlocksGeneration copies the world's block names from Campaign.dataList into blockList
 * and empties builtBlocks. AddBlocks then draws from blockList, optionally keeping only names that
 * contain the chosen setting name and dropping names already built. Campaign.dataList and
 * Campaign.campaignData must be loaded before AddBlocks runs.
 */
using System;
using System.Collections.Generic;
using System.IO;

public static class Block {

  public enum Difficulty {
    Default,
    Easy,
    Medium,
    Hard
  }
  public enum Entities {
    None = 0,
    Destructibles = 1,
    Buildings = 2,
    Civilians = 3,
    Enemies = 4,
    Foliage = 5,
    Misc = 6,
    PickUps = 7,
    Soldiers = 8
  }

  static List<string> blockList;
  static List<string> builtBlocks;

  //Data
  static string dataPath = string.Empty;
  static string userDataFolderName = "Project Assets/Resources/Data/Blocks";

  /// <summary>
  /// Only in the editor, creates the Blocks data folder under the project's data path when it is
  /// missing.
  /// </summary>
  public static void Initialize() {
    dataPath = UnityEngine.Application.dataPath + "/" + userDataFolderName;
    if (UnityEngine.Application.isEditor && !Directory.Exists(dataPath)) {
      Directory.CreateDirectory(dataPath);
    }
  }


  /// <summary>
  /// The Bonus world draws from the bonus blocks, every other world from the desert blocks.
  /// builtBlocks resets here.
  /// </summary>
  public static void ClearForBlocksGeneration(Mission.Worlds aWorld) {
    switch (aWorld) {
      case Mission.Worlds.Bonus:
        blockList = new List<string>(Campaign.dataList.bonusBlocks);
        break;
      default:
        blockList = new List<string>(Campaign.dataList.desertBlocks);
        break;
    }
    builtBlocks = new List<string>();
  }


  public static List<string> AddBlocks(Mission.Worlds aWorld) {
    return AddBlocks(aWorld, 1);
  }

  /// <summary>
  /// Each call resets builtBlocks, so duplicates are avoided only within one call. The setting is
  /// chosen once for the whole call; Random.Range with ints excludes 4, giving 0 to 3.
  /// </summary>
  public static List<string> AddBlocks(Mission.Worlds aWorld, int anAmount) {
    ClearForBlocksGeneration(aWorld);
    var blocks = new List<string>();
    Mission.Settings setting;
    if (Campaign.campaignData.randomSetting) {
      setting = (Mission.Settings)UnityEngine.Random.Range(0, 4);
    } else {
      setting = Campaign.campaignData.defaultSetting;
    }
    var worldString = aWorld.ToString();
    var settingString = setting.ToString();
    var blockString = string.Empty;
    // Example: with duplicates disallowed, three matching names and anAmount 5, the fourth pass
    // finds an empty list and breaks, so three paths are returned.
    for (var i = 1; i <= anAmount; i++) {
      if (Campaign.campaignData.useSettings) {
        var filteredBlocks = new List<string>();
        foreach (var block in blockList) {
          // Substring match: a block is kept when its name contains the setting's enum name
          // anywhere.
          if (block.Contains(settingString)) {
            filteredBlocks.Add(block);
          }
        }
        if (!Campaign.campaignData.allowDuplicateBlocks) {
          filteredBlocks = RemoveDuplicates(filteredBlocks);
        }
        if (filteredBlocks.Count > 0) {
          blockString = filteredBlocks[UnityEngine.Random.Range(0, filteredBlocks.Count)];
        } else {
          UnityEngine.Debug.Log("[MissionData]. GenerateBlocks(). <color=red>Exiting the loop! This means we cannot build anymore blocks.\n This happens because we are trying to build more blocks then we have when we DON'T allow duplicate blocks. Turn off allowDuplicateBlocks in CampaignData to avoid this!</color>");
          break;
        }
      } else {
        // A copy, because RemoveDuplicates removes from the list it is given and blockList must
        // keep every name.
        var filteredBlocks = new List<string>(blockList);
        if (!Campaign.campaignData.allowDuplicateBlocks) {
          filteredBlocks = RemoveDuplicates(filteredBlocks);
        }
        if (filteredBlocks.Count > 0) {
          blockString = filteredBlocks[UnityEngine.Random.Range(0, filteredBlocks.Count)];
        } else {
          UnityEngine.Debug.Log("[MissionData]. GenerateBlocks(). <color=red>Exiting the loop! This means we cannot build anymore blocks.\n This happens because we are trying to build more blocks then we have when we DON'T allow duplicate blocks. Turn off allowDuplicateBlocks in CampaignData to avoid this!</color>");
          break;
        }
      }
      builtBlocks.Add(blockString);
      blocks.Add(worldString + "/" + blockString);
    }
    return blocks;
  }

  /// <summary>
  /// Removes one occurrence of each built name from aList in place and returns that same list.
  /// </summary>
  static List<string> RemoveDuplicates(List<string> aList) {
    foreach (var block in builtBlocks) {
      aList.Remove(block);
    }
    return aList;
  }

}
