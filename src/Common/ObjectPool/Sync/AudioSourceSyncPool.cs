/*
 * Pools AudioSource components, each on its own new child object. The clip is cleared on return,
 * and the child's active state is toggled on hand-out and return.
 */
using System;
using UnityEngine;

namespace BridaFen.Common.ObjectPool.Sync {
  public class AudioSourceSyncPool : SyncObjectPool<AudioSource> {
    private Action<AudioSource> onCreate;

    public void SetOnCreateAction(Action<AudioSource> action) {
      onCreate = action;
    }

    protected override AudioSource createObject() {
      GameObject newAudioSourceGameObject = new GameObject();
      newAudioSourceGameObject.transform.parent = transform;
      AudioSource newSFXAudio = newAudioSourceGameObject.AddComponent<AudioSource>();
      newSFXAudio.gameObject.name = "-SFXAudioSource";

      if(autoDisableClones) {
        newSFXAudio.gameObject.SetActive(false);
      }

      // The create action runs after the object is deactivated; with the synchronous fill it
      // reaches the initial objects only if it is set before InitPool.
      if(null != onCreate) {
        onCreate(newSFXAudio);
      }

      return newSFXAudio;
    }

    protected override void processAskedObject(AudioSource asked) {
      asked.gameObject.SetActive(true);
    }

    protected override void processReturnedObject(AudioSource returned) {
      returned.clip = null;

      if(autoDisableClones) {
        returned.gameObject.SetActive(false);
      }
    }
  }
}
