using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players in the mission. Create builds one from its prefab in Prefabs/Players and makes it
/// current; Reset removes them all.
/// </summary>
public static class Players {
  public static PlayerScript currentPlayer;
  public static List<PlayerScript> allPlayers = new List<PlayerScript>();

  public static PlayerScript Create(string aPlayerName) {
    var newGameObject = Loader.LoadGameObject("Players/" + aPlayerName);
    var playerScript = newGameObject.GetComponent<PlayerScript>();
    currentPlayer = playerScript;
    allPlayers.Add(playerScript);
    return playerScript;
  }

  /// <summary>
  /// currentPlayer is left as it was, so its score can still be read after the player is gone.
  /// </summary>
  public static void Reset() {
    foreach (var player in allPlayers) {
      GameObject.Destroy(player.gameObject);
    }
    allPlayers.Clear();
  }

  public static void StoreScoreToUserDetails(PlayerScript aPlayer) {
    User.progress.score = aPlayer.score;
    Debug.Log("[Players] StoreScoreToUserDetails(). Score stored: " + aPlayer.score);
  }
}
