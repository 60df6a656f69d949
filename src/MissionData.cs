/// <summary>
/// What Mission.Retry builds: how many blocks of which world.
/// </summary>
[System.Serializable]
public class MissionData {
  public int number = 1;
  public Mission.Worlds world = Mission.Worlds.Desert;
  public int blockAmount = 3;
}
