/*
 * Tracks achievement progress kept in User.achievementData and marks entries completed once
 * progress reaches their limit. The update and set methods look up entries by name, change
 * progress, then pass the entry to CheckAchievement. CheckAchievement can show a notification and
 * sends entries with a positive thirdPartyID to ThirdPartyApi. DefaultAchievementList builds the
 * list from localized text, and New replaces the whole data object. Both write to User and to the
 * GameScript on _Game.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Achievements {
    [System.Serializable]
    public class AchievementDataList {
        public List<AchievementData> achievements;
    }

    /// <summary>
    /// Sets which way SetAchievement may move progress: Smaller only lowers it, Larger only raises
    /// it.
    /// </summary>
    public enum SetModeLimit {
        Smaller,
        Larger
    }

    public static void UpdateAchievement(string anAchievementName) {
        UpdateAchievement(new string[1] { anAchievementName }, 1);
    }

    public static void UpdateAchievement(string anAchievementName, int anAmount) {
        UpdateAchievement(new string[1] { anAchievementName }, anAmount);
    }

    public static void UpdateAchievement(string[] anAchievementNames) {
        UpdateAchievement(anAchievementNames, 1);
    }

    /// <summary>
    /// Each name is matched in list order. Only the first entry that is not completed and whose
    /// trimmed name equals it gets the amount, then the inner loop breaks. A name that matches only
    /// completed entries changes nothing. The amount is added as given, so a negative one lowers
    /// progress. Example: progress 2, limit 5 and amount 3 give 5, and CheckAchievement completes
    /// the entry.
    /// </summary>
    public static void UpdateAchievement(string[] anAchievementNames, int anAmount) {
        // updateAchievements is a master switch; while it is off, no progress changes and nothing
        // completes.
        if (!User.achievementData.updateAchievements) {
            Debug.Log("[Achievements] UpdateAchievement(). Achievements will not be updated. Check User.achievementData on _Game if this is not intentional.");
            return;
        }

        if (User.achievementData.achievements == null) {
            Debug.Log("[Achievements] UpdateAchievement(). There are NO achievements. Check if they are set up correctly in _Game!");
            return;
        }

        int tAchievementIdx;
        foreach (string tAchievementName in anAchievementNames) {
            tAchievementIdx = 0;

            foreach (AchievementData tAchievement in User.achievementData.achievements) {
                if (tAchievement.completed) {
                    continue;
                }

                tAchievementIdx += 1;

                // Stored names may end in CR or LF, so these are trimmed before the exact,
                // case-sensitive comparison.
                string tAchievementNameCopy = tAchievement.name.TrimEnd(new char[] { '\r', '\n' });

                if (tAchievementNameCopy == tAchievementName) {
                    tAchievement.progress += anAmount;
                    CheckAchievement(tAchievement);
                    break;

                }

                if (tAchievementIdx == User.achievementData.achievements.Count) {
                    Debug.Log("[Achievements] UpdateAchievement(). <color=red>Couldn't find such an achievement. 'Achievement' was: " + tAchievementName + ".</color>");
                }
            }
        }
    }

    public static void SetAchievement(string anAchievementName, int anAmount) {
        SetAchievement(new string[1] { anAchievementName }, anAmount, SetModeLimit.Larger);
    }

    /// <summary>
    /// Uses the same lookup as UpdateAchievement, but progress is replaced rather than added to,
    /// and only in the direction aLimit allows. Example with progress 3: Larger with 5 gives 5,
    /// Larger with 2 keeps 3, Smaller with 2 gives 2.
    /// </summary>
    public static void SetAchievement(string[] anAchievementNames, int anAmount, SetModeLimit aLimit) {
        if (!User.achievementData.updateAchievements) {
            Debug.Log("[Achievements] SetAchievement(). Achievements will not be updated. Check User.achievementData on _Game if this is not intentional.");
            return;
        }

        if (User.achievementData.achievements == null) {
            Debug.Log("[Achievements] SetAchievement(). There are NO achievements. Check if they are set up correctly in _Game!");
            return;
        }

        int tAchievementIdx;

        foreach (string tAchievementName in anAchievementNames) {
            tAchievementIdx = 0;

            foreach (AchievementData tAchievement in User.achievementData.achievements) {
                if (tAchievement.completed)
                {
                    continue;
                }

                tAchievementIdx += 1;

                string tAchievementNameCopy = tAchievement.name.TrimEnd(new char[] { '\r', '\n' });

                if (tAchievementNameCopy == tAchievementName) {
                    switch (aLimit)
                    {
                        case SetModeLimit.Smaller:
                            if (anAmount < tAchievement.progress)   
                            {
                                tAchievement.progress = anAmount;
                            }

                            break;
                        case SetModeLimit.Larger:
                            if (anAmount > tAchievement.progress)
                            {
                                tAchievement.progress = anAmount;
                            }

                            break;
                    }
                    
                    // Runs even when progress was left unchanged, so an entry already at its limit
                    // is completed here.
                    CheckAchievement(tAchievement);
                    break;
                }

                if (tAchievementIdx == User.achievementData.achievements.Count) {
                    Debug.Log("[Achievements] UpdateAchievement(). <color=red>Couldn't find such an achievement. 'Achievement' was: " + tAchievementName + ".</color>");
                }
            }
        }
    }

    /// <summary>
    /// Completes the entry once progress is at least limit; below the limit it does nothing, so
    /// calling it repeatedly has no effect until then.
    /// </summary>
    private static void CheckAchievement(AchievementData achievement) {
        if (achievement.completed) {
            Debug.Log("[Achievements] CheckAchievement(). Achievement was already completed. Achievement was: " + achievement.name);
            return;
        }
        
        if (achievement.progress >= achievement.limit) {
            Debug.Log("[Achievements] CheckAchievement(). Achievement completed. Achievement was: " + achievement.name);
            Debug.Log("[Achievements] CheckAchievement(). Process reward: " + achievement.reward + ". There is no reward to be processed. Knock yourself out ;)");

            if (User.achievementData.achievementCompleteNotification) {
                // The notification carries the entry's 1-based position in the list, as text from
                // GetDefaultID.
                InterfaceScript.instance.DisplayNotification("AchievementUnlocked", GetDefaultID(achievement).ToString());
            }

            achievement.completed = true;

            // Only positive third-party IDs are sent; entries with 0 or a negative ID complete
            // locally only.
            if (achievement.thirdPartyID > 0) {
                Debug.Log("[Achievements] CheckAchievement(). We're sending the achievement to the ThirdPartyApi since the id was NOT 0.");
                Dictionary<string,object> data = new Dictionary<string, object>();
                data.Add("awardID", achievement.thirdPartyID);
                data.Add("awardName", achievement.name);
                ThirdPartyApi.GiveAward(data);
            }
        }
    }

    private static int GetDefaultID(AchievementData anAchievement) {
        // IndexOf gives -1 for an entry not in the list, so the result is then 0; the first entry
        // gives 1.
        return User.achievementData.achievements.IndexOf(anAchievement)+1;
    }

    // Returns true if achievement i completed
    public static bool IsAchievementCompleted(string anAchievementName) {
        AchievementData achievement = GetAchievement(anAchievementName);
        return achievement != null && achievement.completed;
    }

    // Returns the achievement. Stored names are trimmed as in the updates.
    public static AchievementData GetAchievement(string anAchievementName) {
        // Returns the first match, completed or not, or null when no name matches.
        foreach (var achievement in User.achievementData.achievements) {
            if (achievement.name.TrimEnd(new char[] { '\r', '\n' }) == anAchievementName) {
                return achievement;
            }
        }
        return null;
    }

    public static void CheatNearlyAllAchievements() {
        foreach (var achievement in User.achievementData.achievements) {
            // Leaves each entry one step short of its limit without touching completed, so one
            // UpdateAchievement of 1 completes any entry not yet completed. Example: limit 10
            // gives progress 9.
            achievement.progress = achievement.limit-1;
        }
    }

    // Default achievement list
    public static void DefaultAchievementList() {
        List<AchievementData> newAchievements = new List<AchievementData>();

        // Always builds exactly 23 entries, numbered from 1 to match the localization keys.
        for (int i = 1; i <= 23; i++) {
            AchievementData tAchievement = new AchievementData();

            string theName = XLocalization.Get("Achievement" + i + "HeaderText");
            // The name used by every lookup is the localized header with spaces removed, so it
            // depends on what XLocalization returns when this runs.
            tAchievement.name = theName.Replace(" ", string.Empty);

            tAchievement.headerKey = "Achievement"+i+"HeaderText";
            tAchievement.descriptionKey = "Achievement"+i+"DescriptionText";

            // The limit is the first nonzero whole number in the description text, or 1 when there
            // is none. Example: a description reading Collect 50 coins gives 50.
            int limit = SearchForInt(XLocalization.Get("Achievement"+i+"DescriptionText"));
            if (limit != 0) {
                tAchievement.limit = limit;
            }
            else {
                tAchievement.limit = 1;
            }
            
            newAchievements.Add(tAchievement);
        }

        User.achievementData.achievements = newAchievements;
        GameObject.Find("_Game").GetComponent<GameScript>().user.achievementData.achievements = newAchievements;
    }

    /// <summary>
    /// Splits on single spaces and returns the first word that int.TryParse reads as nonzero.
    /// TryParse writes 0 on failure, so words that are not numbers, and the word 0, are passed
    /// over. A number with punctuation attached, such as 50., does not parse. Returns 0 when no
    /// word qualifies.
    /// </summary>
    private static int SearchForInt(string aString) {
        string[] listOfWords = aString.Split(' ');
        int theNumber = 0;
        foreach (string word in listOfWords) {
            int.TryParse(word,out theNumber);
            if (theNumber != 0) {
                return theNumber;
            }
        }
        return theNumber;
    }

    /// <summary>
    /// Replaces the whole achievement data, not just the list, on both User and the GameScript on
    /// _Game, and returns the new object so it can be set up.
    /// </summary>
    public static UserAchievementData New(string aNewAchievementDataName) {
        UserAchievementData newUserAchievementData = new UserAchievementData();

        newUserAchievementData.name = aNewAchievementDataName;
        GameObject.Find("_Game").GetComponent<GameScript>().user.achievementData = newUserAchievementData;
        User.achievementData = newUserAchievementData;
        return newUserAchievementData;
    }
}
