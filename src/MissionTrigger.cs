/*
 * Makes its BoxCollider a trigger that completes the mission when a player enters it.
 */
using UnityEngine;



[RequireComponent(typeof(BoxCollider))]
public class MissionTrigger : MonoBehaviour{
  public enum Triggers {
    None,
    MissionComplete
  };

  public Triggers trigger;

  private BoxCollider boxCollider;

  void Awake() {
    boxCollider = gameObject.GetComponent<BoxCollider>();
    boxCollider.isTrigger = true;
	}

  /// <summary>
  /// After any player hit the object deactivates itself, even when trigger is None, so it fires
  /// only once.
  /// </summary>
  void OnTriggerEnter(Collider aCollider) {
    var allPlayerHit = CheckAllPlayers(aCollider);
    if (allPlayerHit) {
      switch (trigger) {
        case Triggers.MissionComplete:
          Mission.Complete();
          break;
        default:
          break;
      }
      gameObject.SetActive(false);
    }
	}

  bool CheckAllPlayers(Collider aCollider) {
    var playerHit = false;
    // A hit counts when the object found for layer 9 is the transform of one of
    // Players.allPlayers.
    var hitGameObject = aCollider.gameObject.FindTopParentInCurrentLayer(9);
    foreach (var player in Players.allPlayers) {
      if (hitGameObject.transform == player.transform) {
        playerHit = true;
        break;
      }
    }
    return playerHit;
  }

}
