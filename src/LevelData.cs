/// <summary>
/// A level as kept in User.progress.levels; custom levels keep their own ambient.
/// </summary>
[System.Serializable]
public class LevelData {
  public int number = 1;
  public string name = "Desert Road";
  public bool isCustom = false;
}
