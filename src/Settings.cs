using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// A static class used to handle SettingsData.
/// </summary>
public static class Settings
{
	public enum SaveLocations
	{
		PersistantPath,
		DataPath,
		PlayerPrefs
	}

	/// <summary>
	/// Where do we save settingsData file?
	/// </summary>
	public static SaveLocations saveLocation = SaveLocations.DataPath;


	#region Settings Properties & Variables
	/// <summary>
	/// Current state of all settings.
	/// </summary>
	private static SettingsData settingsData;
	
	public static AudioGameData audio;

	public static ControlsData controls;

	public static GameSpecificsData gameSpecifics;

	public static GraphicsData graphics;

	public static VideoData video;

	private static string dataPath = string.Empty;
	private static string settingsDataFolderName = "User";
	private static string settingsDataFileName = "ODRSettings.dat";
	#endregion

	/// <summary>
	/// Initialize and store a SettingsData.
	/// </summary>
	public static SettingsData Initialize(SettingsData aSettingsData)
	{
		// Here we want to Load and Save
		aSettingsData.loadSave = !Application.isEditor;

		if (Game.platform.currentPlatform != GamePlatformData.SupportedPlatforms.PC)
		{
			saveLocation = SaveLocations.PersistantPath;
		}

		dataPath = Application.dataPath + "/" + settingsDataFolderName;        
		if (Game.platform.currentPlatform == GamePlatformData.SupportedPlatforms.WebGL || Game.platform.currentPlatform == GamePlatformData.SupportedPlatforms.Android || Game.platform.currentPlatform == GamePlatformData.SupportedPlatforms.iOS )
		{
			dataPath = Application.persistentDataPath;
		}

		if(saveLocation == SaveLocations.DataPath)
		{
			
			if (!Directory.Exists(dataPath))
			{
				Directory.CreateDirectory(dataPath);
			}
		}
		
		Store(aSettingsData);

		if (aSettingsData.loadSave)
		{
			settingsData = Load();
			Store(settingsData);
		}

		Debug.Log("[Settings] Available...");
		
		return settingsData;
	}

	/// <summary>
	/// Store a existing SettingsData.
	/// </summary>
	public static void Store(SettingsData aSettingsData)
	{
		settingsData = aSettingsData;
		//__LOOK: Creating aliases for all child classes so that we can use, e.g., Settings.audio.AudioMixer.
		audio = settingsData.audio;
		controls = settingsData.controls;
		gameSpecifics = settingsData.gameSpecifics;
		graphics = settingsData.graphics;
		video = settingsData.video;

		Utils.UpdateAllProperties(settingsData);
	}

	/// <summary>
	/// Save the currently loaded SettingsData.
	/// </summary>
	public static SettingsData Save()
	{
		return Save(settingsData, false);
	}

	/// <summary>
	/// Saves SettingData to file.
	/// </summary>
	public static SettingsData Save(SettingsData aSettingsData)
	{
		return Save(aSettingsData, false);
	}

	/// <summary>
	/// Saves the specified SettingData to file.
	/// </summary>
	public static SettingsData Save(SettingsData aSettingsData, bool fromEditor)
	{
		if (!aSettingsData.loadSave)
		{
			Debug.Log("[Settings] Save(). No saving of SettingsData in editor.");
			return aSettingsData;
		}


		BinaryFormatter aBinaryFormat = new BinaryFormatter();
		FileStream aFileStream = File.Open(dataPath + "/" + settingsDataFileName, FileMode.Create);


		string aSaveVersion;

		if (fromEditor)
		{
			aSaveVersion = GameObject.Find("_Game").GetComponent<GameScript>().details.version;
		}
		else
		{
			aSaveVersion = Game.details.version;
		}

		aSettingsData.saveVersion = aSaveVersion;

		aBinaryFormat.Serialize(aFileStream, aSettingsData);
		aFileStream.Close();
		
		Debug.Log("[User] Save(). SettingsData saved!");


		return aSettingsData;
	}

	/// <summary>
	/// Load the saved data.
	/// </summary>
	public static SettingsData Load()
	{
		return Load(false);
	}

	/// <summary>
	/// Load the SettingsData from file and return a newly initialized SettingsData.
	/// </summary>
	public static SettingsData Load(bool fromEditor)
	{
		//__LOOK: Since Editor has a bool for loading/saving we can avoid that here by checking state of settingsData.loadSave and supply bool if editor side.
		if (!fromEditor && !settingsData.loadSave)
		{
			Debug.Log("[Settings] Load(). No loading of SettingsData in editor.");
			return settingsData;
		}

		string aSaveVersion;

		//__LOOK: If we're inside Unity Editor, the _Game object won't be available. So we need to find the _Game object instead.
		if (fromEditor)
		{
			aSaveVersion = GameObject.Find("_Game").GetComponent<GameScript>().details.version;
		}
		else
		{
			aSaveVersion = Game.details.version;
		}

		if (!File.Exists(dataPath + "/" + settingsDataFileName))
		{
			Debug.LogWarning("[Settings] Load(). There is no " + settingsDataFileName + ". We will save a new/first one.");

			Utils.UpdateAllProperties(settingsData);

			return Save(settingsData, fromEditor);
		}


		BinaryFormatter aBinaryFormat = new BinaryFormatter();
		FileStream aFileStream = File.Open(dataPath + "/" + settingsDataFileName, FileMode.Open);

		SettingsData aLoadedProfile = null;

		bool hasFailed = false;

		try
		{			
			aLoadedProfile = (SettingsData)aBinaryFormat.Deserialize(aFileStream);
		}
		catch (System.Runtime.Serialization.SerializationException)
		{
			hasFailed = true;

			Debug.LogWarning("[Settings] Load(). Error loading profile file. Could be related to newer/updated settings file.");
		}
		finally
		{
			aFileStream.Close();
		}


		if(hasFailed)
		{
			Debug.LogWarning("[Settings] Load(). There was an error when deserializing the profile file. We save a clean one.");

			Utils.UpdateAllProperties(settingsData);

			return Save(settingsData, fromEditor);
		}


		if(aLoadedProfile.saveVersion != aSaveVersion)
		{
			Debug.Log("[Settings] Load(). File exist. Version didn't match up so we're saving a clean settings file!");

			Utils.UpdateAllProperties(settingsData);

			return Save(settingsData, fromEditor);
		}
		
		Debug.Log("[Settings] Load(). File exist. Settings loaded!");

		Utils.UpdateAllProperties(aLoadedProfile);

		return aLoadedProfile;
	}

	/// <summary>
	/// Deletes the settingData save file.
	/// </summary>
	public static void Delete ()
	{
		if (!File.Exists(dataPath + "/" + settingsDataFileName))
		{
			Debug.Log("[Settings] Delete(). No such file to delete. File was: " + dataPath + "/" + settingsDataFileName);
		}
		else
		{
			File.Delete(dataPath + "/" + settingsDataFileName);
			Debug.Log("[Settings] Delete(). SettingsData deleted.");
		}
	}
}
