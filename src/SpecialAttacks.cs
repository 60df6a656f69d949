/// <summary>
/// Pickups cast their int value to this, so member order decides each pickup's attack.
/// </summary>
public static class SpecialAttacks {
  public enum Types {
    None,
    AirStrike,
    ArtilleryStrike,
    Troops,
    Bomb,
    Shield
  }
}
