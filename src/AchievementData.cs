/*
 * Holds one achievement's serializable state: progress counts toward limit, and the two keys name
 * localized header and description text.
 */
using UnityEngine;

[System.Serializable]
public class AchievementData {
    public int ID;
    public int thirdPartyID;
    public bool completed;
    public int progress;
    public int limit;
    public bool hidden;
    public string name = "AchievementName";
    public string headerKey = "AchievementXXHeaderText";
    public string descriptionKey = "AchievementXXDescriptionText";
    public string reward = "None";
}
