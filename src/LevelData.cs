/// <summary>
/// A level as kept in User.progress.levels; custom levels keep their own ambient.
/// </summary>
[System.Serializable]
public class LevelData {
  public int number = 1;
  public string name = "Canyon Pass";
  public bool isCustom = false;
}
