/*
 * Holds the active CampaignData and a CampaignDataList of the available level, mission, block,
 * ambient and vertex bake names. The static constructor loads that list from Resources the first
 * time Campaign is used, and Initialize loads it again. UpdateCampaignDataList rebuilds the list
 * file by scanning the asset folders on disk and then reloads it. Block reads desertBlocks and
 * bonusBlocks from dataList.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public static class Campaign {
  public static CampaignData campaignData;
  public static CampaignDataList dataList;

  static Campaign() {
    LoadCampaignDataList();
  }

	public static void Initialize(CampaignData aCampaignData){
    campaignData = aCampaignData;
    LoadCampaignDataList();
    Debug.Log("[Campaign] Available...");
	}

  /// <summary>
  /// Needs a GameObject named "_Game" with a GameScript; the new data is set on that script and
  /// made current.
  /// </summary>
  public static CampaignData New(string aNewCampaignDataName) {
    var newCampaignData = new CampaignData();
    newCampaignData.name = aNewCampaignDataName;
    GameObject.Find("_Game").GetComponent<GameScript>().campaignData = newCampaignData;
    Store(newCampaignData);
    return newCampaignData;
  }

  public static void Store(CampaignData aCampaignData) {
    campaignData = aCampaignData;
  }


  public static void UpdateCampaignDataList() {
    var campaignDataList = new CampaignDataList();

    // Get custom levels
    campaignDataList.customLevels = new List<string>();
    // These paths are relative to the working directory, which in the editor is the project
    // folder; a missing folder makes GetFiles throw and stops the update.
    DirectoryInfo dir = new DirectoryInfo("Assets/Project Assets/Resources/Data/Levels/CustomLevels");
    FileInfo[] info = dir.GetFiles();
    foreach (FileInfo f in info) {
      if (f.Extension == ".bytes") {
        // The name is the text before the first '.', so "Level.01.bytes" is listed as "Level".
        campaignDataList.customLevels.Add(f.Name.Split(new char[] { '.' })[0]);
      }
    }

    // Get bonus levels
    campaignDataList.bonusLevels = new List<string>();
    dir = new DirectoryInfo("Assets/Project Assets/Resources/Data/Levels/BonusLevels");
    info = dir.GetFiles();
    foreach (FileInfo f in info) {
      if (f.Extension == ".bytes") {
        campaignDataList.bonusLevels.Add(f.Name.Split(new char[] { '.' })[0]);
      }
    }


    // Get custom missions
    campaignDataList.customMissions = new List<string>();
    dir = new DirectoryInfo("Assets/Project Assets/Resources/Data/Missions/CustomMissions");
    info = dir.GetFiles();
    foreach (FileInfo f in info) {
      if (f.Extension == ".bytes") {
        campaignDataList.customMissions.Add(f.Name.Split(new char[] { '.' })[0]);
      }
    }

    // Get bonus missions
    campaignDataList.bonusMissions = new List<string>();
    dir = new DirectoryInfo("Assets/Project Assets/Resources/Data/Missions/BonusMissions");
    info = dir.GetFiles();
    foreach (FileInfo f in info) {
      if (f.Extension == ".bytes") {
        campaignDataList.bonusMissions.Add(f.Name.Split(new char[] { '.' })[0]);
      }
    }


    // Get desert blocks
    campaignDataList.desertBlocks = new List<string>();
    dir = new DirectoryInfo("Assets/Project Assets/Resources/Data/Blocks/Desert");
    info = dir.GetFiles();
    foreach (FileInfo f in info) {
      if (f.Extension == ".bytes") {
        campaignDataList.desertBlocks.Add(f.Name.Split(new char[] { '.' })[0]);
      }
    }

    // Get bonus blocks
    campaignDataList.bonusBlocks = new List<string>();
    dir = new DirectoryInfo("Assets/Project Assets/Resources/Data/Blocks/Bonus");
    info = dir.GetFiles();
    foreach (FileInfo f in info) {
      if (f.Extension == ".bytes") {
        campaignDataList.bonusBlocks.Add(f.Name.Split(new char[] { '.' })[0]);
      }
    }

    // Get ambients
    campaignDataList.ambients = new List<string>();
    dir = new DirectoryInfo("Assets/Project Assets/Resources/Data/Ambient");
    info = dir.GetFiles();
    foreach (FileInfo f in info) {
      // Ambients and vertex bakes come from .json files, while every other group comes from
      // .bytes.
      if (f.Extension == ".json") {
        campaignDataList.ambients.Add(f.Name.Split(new char[] { '.' })[0]);
      }
    }

    // Get vertex bakes
    campaignDataList.vertexBakes = new List<string>();
    dir = new DirectoryInfo("Assets/Project Assets/Resources/Data/VertexBake");
    info = dir.GetFiles();
    foreach (FileInfo f in info) {
      if (f.Extension == ".json") {
        campaignDataList.vertexBakes.Add(f.Name.Split(new char[] { '.' })[0]);
      }
    }

    // The list is written pretty-printed over the previous file, and then LoadCampaignDataList
    // refreshes dataList from Resources.
    var jsonData = JsonUtility.ToJson(campaignDataList, true);
    string filePath = "Assets/Project Assets/Resources/Data/CampaignListData.json";
    File.WriteAllText(filePath, jsonData);

    LoadCampaignDataList();
  }

  static void LoadCampaignDataList() {
    var jsonFile = Resources.Load<TextAsset>("Data/CampaignListData");
    // With no list asset, dataList keeps its previous value, which is null if nothing was ever
    // loaded.
    if (jsonFile == null) {
      return;
    }
    dataList = JsonUtility.FromJson<CampaignDataList>(jsonFile.text);
  }

  /// <summary>
  /// JsonUtility uses these field names as JSON keys, so renaming one stops existing list files
  /// from filling it.
  /// </summary>
  [System.Serializable]
  public class CampaignDataList {
    public List<string> customLevels;
    public List<string> bonusLevels;
    public List<string> customMissions;
    public List<string> bonusMissions;
    public List<string> desertBlocks;
    public List<string> bonusBlocks;
    public List<string> ambients;
    public List<string> vertexBakes;
  }
}
