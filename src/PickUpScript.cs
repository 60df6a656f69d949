using UnityEngine;

/// <summary>
/// A pickup in a block. When a player touches it, it gives its value, shows it on the game panel
/// and removes itself.
/// </summary>
public class PickUpScript : MonoBehaviour {
  public PickUps.Types type;
  public int value = 1;

  void OnTriggerEnter(Collider aCollider) {
    var player = FindPlayer(aCollider);
    if (player == null) {
      return;
    }
    switch (type) {
      case PickUps.Types.Score:
        player.score += value;
        break;
      case PickUps.Types.Credits:
        User.details.credits += value;
        break;
      case PickUps.Types.Lives:
        player.lives = Mathf.Min(player.lives + value, player.maxLives);
        break;
      case PickUps.Types.SpecialAttack:
        player.specialAttack = (SpecialAttacks.Types)value;
        break;
    }
    Debug.Log("[PickUpScript] OnTriggerEnter(). " + name + " gave " + type + ": " + value);
    InterfaceScript.instance.transform.Find("GamePanel").GetComponent<GamePanel>().PickUp(this);
    Destroy(gameObject);
  }

  /// <summary>
  /// Climbs to the top parent on layer 9, as MissionTrigger does, so a hit on any child collider
  /// of a player counts; null when it is no player.
  /// </summary>
  PlayerScript FindPlayer(Collider aCollider) {
    var hitGameObject = aCollider.gameObject.FindTopParentInCurrentLayer(9);
    foreach (var player in Players.allPlayers) {
      if (hitGameObject.transform == player.transform) {
        return player;
      }
    }
    return null;
  }
}
