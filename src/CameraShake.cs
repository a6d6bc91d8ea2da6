/*
 * Shakes this transform's rotation by adding a random offset to each quaternion component every
 * frame, while an intensity value decays linearly to zero, and then restores the rotation it
 * captured when the shake started. Only one coroutine ever runs. Calling BeginCameraShake during a
 * shake just resets the intensity and the base rotation that the jitter is applied around.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
  
  private Quaternion originalRotation;
  private Quaternion currentRotation;

  private float currShakeIntensity;
  private bool shakeRunning;

  [Tooltip ("Multiplier on the linear burn-off time for the camera shake.")]
  public float shakeDecayRateMultiplier = 0.2f;
  
  public void BeginCameraShake(float startIntensity){
    currentRotation = transform.rotation;
    currShakeIntensity = startIntensity;
    if(!shakeRunning){
      originalRotation = transform.rotation;
      StartCoroutine(ShakeCamera());
    }
  }
  
  IEnumerator ShakeCamera(){
    shakeRunning = true;
    while(currShakeIntensity > 0){
      transform.rotation = new Quaternion((currentRotation.x + Random.Range(-currShakeIntensity, currShakeIntensity)),
                                          (currentRotation.y + Random.Range(-currShakeIntensity, currShakeIntensity)),
                                          (currentRotation.z + Random.Range(-currShakeIntensity, currShakeIntensity)),
                                          (currentRotation.w + Random.Range(-currShakeIntensity, currShakeIntensity)));
      // With the default multiplier of 0.2, a start intensity of 0.1 lasts about 0.5 seconds (0.1
      // / 0.2).
      currShakeIntensity -= shakeDecayRateMultiplier * Time.deltaTime;
      yield return null;
    }
    transform.rotation = originalRotation;
    shakeRunning = false;
  }
}
