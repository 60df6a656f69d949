/// <summary>
/// The level being played. Mission.Retry picks it from User.progress.levels by
/// User.progress.lastSelectedLevel; until then it is level 1.
/// </summary>
public static class Level {
  public static LevelData currentLevel = new LevelData();
}
