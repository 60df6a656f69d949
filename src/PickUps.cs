public static class PickUps {
  // A SpecialAttack pickup's value is the SpecialAttacks.Types it gives, e.g. 1 for an air strike.
  public enum Types {
    Score,
    Credits,
    Lives,
    SpecialAttack
  }
}
