using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Advertisements;

//Keep this
#pragma warning disable 414

[System.Serializable]
public class UserData
{
    // Toggle loading and saving
    [HideInInspector] public bool loadSave;

    // Careful not to use static properties here that aren't used in calculating the data! That's for Settings
    [HideInInspector] public string saveVersion = "None";

    public UserDetailsData details = new UserDetailsData(); 
        
    public UserProgressData progress = new UserProgressData(); 

    public UserAchievementData achievementData = new UserAchievementData();

}

[System.Serializable]
public class UserAchievementData
{
    [Tooltip("Name of this AchievememtData set.")]
    [ReadOnly] public string name = "Default";
    
    [Tooltip("Update/process the achievements. Set to false if you don't want achievements.")]
    public bool updateAchievements = true;

    [Tooltip("Show achievement notifications. Set to false if you don't want any notifications (at the top of the screen).")]
    public bool achievementCompleteNotification = true;

    public List<AchievementData> achievements = new List<AchievementData>();
}

[System.Serializable]
public class UserDetailsData
{
    public string name = "PlayerName";

    public int credits = 100;

    [HideInInspector] public string player = "Tank_Prefab";
}

[System.Serializable]
public class UserProgressData
{
    [Header("Score & Lives")]
    [ReadOnly] public int score;

    [ReadOnly] public int bestScore;

    [ReadOnly] public int lives;
    
    [NonSerializedAttribute]
    //This is what's being displayed in-game so we can have another
    //value here that's being saved but not the same one
    public bool resetLives = true;

    
    [Header("Characters")]
    
    public List<string> playersOwned = new List<string>();
    
    public List<string> playersUnlocked = new List<string>();
    
    
    [Header("Levels")]
	[ReadOnly] public int lastSelectedLevel = 1;
    
    [ReadOnly] public List<LevelData> levels = new List<LevelData>();
}


public static class User
{
    public enum SaveLocations
    {
        PersistantPath,
        DataPath,
        PlayerPrefs
    }

    /// <summary>
    /// Where do we save profile file?
    /// </summary>
    public static SaveLocations saveLocation = SaveLocations.DataPath;

    #region UserData Properties & Variables
    public static UserData userData;
    
    public static UserDetailsData details;
    
    public static UserProgressData progress;

    public static UserAchievementData achievementData;       


    private static string dataPath = string.Empty;
    private static string userDataFolderName = "User";
    private static string userDataFileName = "OperationDesertRoad.dat";
    #endregion




    /// <summary>
    /// Initialize and store the active UserData.
    /// </summary>
    public static UserData Initialize(UserData anUserData)
    {
		// Here we want to Load and Save
		anUserData.loadSave = !Application.isEditor;
		
		if (Game.platform.currentPlatform != GamePlatformData.SupportedPlatforms.PC)
		{
			saveLocation = SaveLocations.PersistantPath;
		}
		
		dataPath = Application.dataPath + "/" + userDataFolderName;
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
			
        Store(anUserData);

        if (userData.loadSave)
        {
			userData = Load();

			Store(userData);
		}

        Debug.Log("[User] Available...");

        return userData;
    }

    /// <summary>
    /// Store an existing UserData.
    /// </summary>
    public static void Store(UserData anUserData)
    {
        userData = anUserData;

        details = userData.details;
        progress = userData.progress;
        achievementData = userData.achievementData;


    }

    /// <summary>
    /// Save the currently loaded UserData.
    /// </summary>
    public static UserData Save()
    {
        return Save(userData, false);
    }

    /// <summary>
    /// Saves the specified UserData to file.
    /// </summary>
    public static UserData Save(UserData anUserData)
    {
        return Save(anUserData, false);
    }

    /// <summary>
    /// Saves the specified UserData to file.
    /// </summary>
    public static UserData Save(UserData anUserData, bool fromEditor)
    {
		if (!anUserData.loadSave)
		{
			Debug.Log("[User] Save(). No saving of UserData in editor.");
			return anUserData;
		}

		BinaryFormatter aBinaryFormat = new BinaryFormatter();
        FileStream aFileStream = File.Open(dataPath + "/" + userDataFileName, FileMode.Create);						

        string aSaveVersion;
		
        if (fromEditor)
        {
			aSaveVersion = GameObject.Find("_Game").GetComponent<GameScript>().details.version;
		}
		else
		{
			aSaveVersion = Game.details.version;
		}

		
        anUserData.saveVersion = aSaveVersion;

        aBinaryFormat.Serialize(aFileStream, anUserData);
        aFileStream.Close();
        
        Debug.Log("[User] Save(). UserData saved!");

        return anUserData;
    }
    /// <summary>
    /// Load the saved data.
    /// </summary>
    public static UserData Load()
    {
        return Load(false);
    }

    /// <summary>
    /// Load the UserData from file and return a newly initialized UserData.
    /// </summary>
    public static UserData Load(bool fromEditor)
    {
        //_LOOK: Since Editor has a bool for loading/saving we can avoid that here by checking state of userData.loadSave and supply bool if editor side.
        if (!fromEditor && !userData.loadSave)
        {
            Debug.Log("[User] Load(). No loading of UserData in editor.");
            return userData; 
        }
        
        //__LOOK: If we're inside Unity Editor, the _Game object won't be available. So we need to find the _Game object instead.
        string aSaveVersion;

        if (fromEditor)
        {            
			aSaveVersion = GameObject.Find("_Game").GetComponent<GameScript>().details.version;
		}
		else
		{
			aSaveVersion = Game.details.version;
		}

		if (!File.Exists(dataPath + "/" + userDataFileName))
		{
			Debug.LogWarning("[User] Load(). There is no " + userDataFileName + ". We will save a new/first one.");

			return Save(userData, fromEditor);
		}


		BinaryFormatter aBinaryFormat = new BinaryFormatter();
		FileStream aFileStream = File.Open(dataPath + "/" + userDataFileName, FileMode.Open);


		UserData aLoadedProfile = null;
		
		bool hasFailed = false;

		try
		{			
			aLoadedProfile = (UserData)aBinaryFormat.Deserialize(aFileStream);
		}
		catch (System.Runtime.Serialization.SerializationException)
		{
			hasFailed = true;

			Debug.LogWarning("[User] Load(). Error loading profile file. Could be related to newer/updated profile file.");
		}
		finally
		{
			aFileStream.Close();
		}


		if(hasFailed)
		{
			Debug.LogWarning("[User] Load(). There was an error when deserializing the profile file. We save a clean one.");

			return Save(userData, fromEditor);
		}


		if(aLoadedProfile.saveVersion != aSaveVersion)
		{
			Debug.Log("[User] Load(). File exist. Version didn't match up so we're saving a clean profile!");

			return Save(userData, fromEditor);
		}
		
		
		Debug.Log("[User] Load(). File exist. Profile loaded!");

		return aLoadedProfile;
	}

    /// <summary>
    /// Deletes the UserData save file.
    /// </summary>
    public static void Delete ()
    {
        if (!File.Exists(dataPath + "/" + userDataFileName))
        {
            Debug.Log("[User] Delete(). No such file to delete. File was: " + dataPath + "/" + userDataFileName);
        }
        else
        {
            File.Delete(dataPath + "/" + userDataFileName);
            Debug.Log("[User] Delete(). User data deleted."); 
        }
    }
}
