/*
 * Follows a target through a smoothed helper object and keeps the camera at a fixed local offset
 * looking at it, with optional shake and an aspect-based field of view. Awake creates the helper,
 * sets default offsets, registers with Cameras and disables the script, so nothing moves until
 * Cameras enables it. Each LateUpdate eases the helper toward the target, adds Perlin-noise shake
 * while shakeTimer is below shakeMaxTime, and aims the camera.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
  public GameObject target;
  public float lerpFactor;
  public GameObject cameraTarget;
  public Vector3 offset;
  [HideInInspector]
  public Vector3 sourceOffset;
  public Vector3 targetOffset;
  [HideInInspector]
  public Vector3 sourceTargetOffset;
  public float height;
  public Camera cameraComponent;
  float deltaTime;
  float speed = 30f;

  [Header("Min, max and flatten")]
  public bool flatten = true;
  public bool useMinMax = true;
  public float[] minMax = new float[2] { -20f, 12f };

  [Header("Field of view")]
  public bool setFieldOfViewOnRatio = true;
  [ReadOnly]
  public float targetFov = 60f;
  public float targetFovLandscape = 60f;
  public float targetFovPortrait = 70f;

  [Header("Shake")]
  public bool shakeLookAt = true;
  [HideInInspector]
  public float shakeTimer;
  [HideInInspector]
  public float shakeMaxTime = 0.3f;
  [HideInInspector]
  public Vector3 shakeOffset = Vector3.zero;
  [HideInInspector]
  public Vector3 shakeStart = Vector3.zero;
  public float shakeMultiplier = 1f;


  void Awake() {
    cameraComponent = gameObject.GetComponent<Camera>();
    cameraTarget = new GameObject("Camera1Target");
    transform.ResetToParent(cameraTarget);
    lerpFactor = 0.01667f;
    offset = sourceOffset = new Vector3(5f, 25f, -12.5f);
    targetOffset = sourceTargetOffset = new Vector3(0, 0, 10);
    SetFieldOfViewOnRatio();
    Cameras.Register(this);
    Cameras.Disable(this); // Initially turn off
  }


  void LateUpdate() {
    deltaTime = Time.deltaTime;
    UpdateFollow();
  }

  void UpdateFollow() {
    // lerpFactor is applied once per frame and is not scaled by deltaTime; at its cap of 1 the
    // helper jumps straight to the target.
    lerpFactor = Mathf.Min(1f, lerpFactor);
    if (target != null) {
      var sourcePosition = flatten ? target.transform.position.SetY(height) : target.transform.position;
      if (useMinMax) {
        sourcePosition.x = Mathf.Min(minMax[1], Mathf.Max(minMax[0], sourcePosition.x));
      }

      cameraTarget.transform.position = Vector3.Lerp(cameraTarget.transform.position, sourcePosition, lerpFactor);
      // Only x and y are eased; z is set outright to the target's z plus targetOffset.z, e.g. 50 +
      // 10 = 60.
      cameraTarget.transform.position = cameraTarget.transform.position.SetZ(target.transform.position.z + targetOffset.z);
    }

    float xNoise, yNoise, zNoise;
    Vector3 shakeTotalOffset = Vector3.zero;
    if (Settings.video.screenShake && shakeTimer < shakeMaxTime) {
      shakeTimer += deltaTime;
      // per runs from 0 to 1 and inverse fades the amplitude, so at 0.15 of 0.3 seconds the shake
      // is at half strength. Noise in 0..1 is mapped to -1..1.
      var per = Mathf.Min(1f, shakeTimer / shakeMaxTime);
      var inverse = 1f - per;

      var multiplier = speed * per;
      var startX = shakeStart.x + multiplier;
      var startY = shakeStart.y + multiplier;
      var startZ = shakeStart.z + multiplier;

      xNoise = Mathf.PerlinNoise(startX, 0f) * 2f - 1f;
      yNoise = Mathf.PerlinNoise(0f, startY) * 2f - 1f;
      zNoise = Mathf.PerlinNoise(0f, startZ) * 2f - 1f;

      xNoise *= shakeOffset.x * inverse;
      yNoise *= shakeOffset.y * inverse;
      zNoise *= shakeOffset.z * inverse;

      // These axes come from the camera's rotation set by the previous frame's LookAt.
      shakeTotalOffset += gameObject.transform.right * xNoise;
      shakeTotalOffset += gameObject.transform.up * yNoise;
      shakeTotalOffset += gameObject.transform.forward * zNoise;
    }
    gameObject.transform.localPosition = offset + shakeTotalOffset;

    if (shakeLookAt) {

      gameObject.transform.LookAt(cameraTarget.transform.position + shakeTotalOffset);
    } else {
      gameObject.transform.LookAt(cameraTarget.transform.position);
    }
    if (setFieldOfViewOnRatio) {
      SetFieldOfViewOnRatio();
    }
  }


  public void InstaSet() {
    InstaSet(Vector3.zero);
  }

  /// <summary>
  /// Forces lerpFactor to 1 for one update so the helper snaps to the target, restores it, then
  /// moves the helper by the extra offset in its own space.
  /// </summary>
  public void InstaSet(Vector3 anAdditionalOffset) {
    var sourceLerpFactor = lerpFactor;
    lerpFactor = 1f;
    LateUpdate();
    lerpFactor = sourceLerpFactor;
    cameraTarget.transform.Translate(anAdditionalOffset);
  }

  void SetFieldOfViewOnRatio() {
    var ratio = (float)Screen.width / Screen.height;
    // A ratio of width to height at or below 0.6667 counts as portrait: 1080x1920 gives 0.5625 and
    // the portrait FOV, while 1920x1080 gives 1.78 and the landscape FOV.
    if (ratio <= .6667f) {
      //Portrait
      targetFov = targetFovPortrait;
    } else {
      //Landscape
      targetFov = targetFovLandscape;
    }
    cameraComponent.fieldOfView = targetFov;
  }

  public void DestroyCamera() {
    Cameras.DeRegister(this);
    Destroy(cameraTarget);
    Destroy(gameObject);
  }

}
