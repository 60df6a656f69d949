using UnityEngine;

/// <summary>
/// Turns its object around one of its own axes, speed degrees a second.
/// </summary>
public class Rotator : MonoBehaviour {
  public enum Axis {
    X,
    Y,
    Z
  }

  public float speed = 90f;
  public Axis axis = Axis.Y;

  void Update() {
    var angle = speed * Time.deltaTime;
    switch (axis) {
      case Axis.X:
        transform.Rotate(angle, 0f, 0f);
        break;
      case Axis.Y:
        transform.Rotate(0f, angle, 0f);
        break;
      case Axis.Z:
        transform.Rotate(0f, 0f, angle);
        break;
    }
  }
}
