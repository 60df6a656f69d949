/*
 * Keeps a registry of CameraScript instances and a current camera. Cameras register themselves
 * from Awake, and only the first one registered becomes current. Initialize must run before any
 * camera is created, because Register uses allCameras.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Cameras {
  public static CameraScript currentCameraScript;
  public static List<CameraScript> allCameras;

  public static void Initialize() {
    allCameras = new List<CameraScript>();
  }

  public static CameraScript Create() {
    return Create(null);
  }

  public static CameraScript Create(GameObject aTarget) {
    var newGameObject = Loader.LoadGameObject("Cameras/DefaultCamera_Prefab");
    // The name is set before AddComponent runs Awake and registers the camera, so the first camera
    // is "Camera1".
    newGameObject.name = "Camera" + (allCameras.Count + 1);
    var cameraScript = newGameObject.AddComponent<CameraScript>();
    cameraScript.target = aTarget;
    return cameraScript;
  }

  public static void SetTarget(GameObject aTarget) {
    if (currentCameraScript != null) {
      currentCameraScript.target = aTarget;
      // Snaps the current camera to the new target, then shifts its follow point 2 units along x.
      currentCameraScript.InstaSet(new Vector3(2f, 0f, 0f));
    }
  }

  public static void Enable() {
    Enable(currentCameraScript);
  }

  public static void Enable(CameraScript aCameraScript) {
    aCameraScript.enabled = true;
  }

  public static void Disable() {
    Disable(currentCameraScript);
  }

  public static void Disable(CameraScript aCameraScript) {
    aCameraScript.enabled = false;
  }

  public static void Register(CameraScript aCamera) {
    if (allCameras.Count == 0) {
      currentCameraScript = aCamera;
    }
    allCameras.Add(aCamera);
  }

  public static void DeRegister(CameraScript aCamera) {
    allCameras.Remove(aCamera);
  }

  public static void AddShake(float anOffset) {
    foreach (var cameraScript in allCameras) {
      var value = anOffset * cameraScript.shakeMultiplier;
      cameraScript.shakeTimer = 0f;
      // The shake has no vertical part, and each camera gets its own random noise start.
      cameraScript.shakeOffset = new Vector3(1f, 0f, 1f) * value;
      cameraScript.shakeStart = new Vector3(
        UnityEngine.Random.Range(-1000f, 1000f),
        UnityEngine.Random.Range(-1000f, 1000f),
        UnityEngine.Random.Range(-1000f, 1000f)
      );
    }
  }

  public static void Reset() {
    // Iterates backwards because DestroyCamera removes each camera from allCameras.
    for (int i = allCameras.Count - 1; i >= 0; i--) {
      allCameras[i].DestroyCamera();
    }
    allCameras.Clear();
  }
}
