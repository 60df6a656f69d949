using UnityEngine;

/// <summary>
/// The player's vehicle on the player prefabs (layer 9): what the panels and pickups read and
/// change.
/// </summary>
public class PlayerScript : MonoBehaviour {
  public int score;
  public int lives = 3;
  public int maxLives = 3;
  // GamePanel divides the distance to the finish by maxSpeed.z for the time to beat.
  public Vector3 maxSpeed = new Vector3(10f, 0f, 10f);
  // The attack held, ready to use, and the one running while specialActive.
  public SpecialAttacks.Types specialAttack = SpecialAttacks.Types.None;
  public SpecialAttacks.Types activeSpecialAttack = SpecialAttacks.Types.None;
  public bool specialActive;
  // Shots left for strikes and troops, seconds left for the shield.
  public int specialAttackAmount;
  public int enemiesKilled;
  public int cost;
}
