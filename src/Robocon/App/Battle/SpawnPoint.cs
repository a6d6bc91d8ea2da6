/*
 * Spawns a robot body or AI chip prefab at this object's position and rotation through the asset
 * bundle manager, then parents it here and reports the result through an (error, object) callback.
 * Each public overload either resolves the asset from a battle participant or takes it directly.
 * It then starts a coroutine that checks once per frame until the asynchronous instantiation has
 * answered.
 */
using BridaFen.ABLib;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Domain.Battle;
using System;
using System.Collections;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    public class SpawnPoint : MonoBehaviour
    {
        /// <summary>
        /// Maps the participant's stats to a body asset; unlike the chip path, there is no branch
        /// that skips spawning.
        /// </summary>
        public void SpawnBody(BattleParticipant participant, Action<Exception, GameObject> callback)
        {
            var asset = AssetBundleNameHelper.GetAssetForBattleRobot(participant.stats);
            SpawnBody(asset, callback);
        }

        public void SpawnBody(AssetDescriptor bodyAsset, Action<Exception, GameObject> callback)
        {
                StartCoroutine(SpawnBodyCoroutine(bodyAsset, callback));
        }

		public IEnumerator SpawnBodyCoroutine(AssetDescriptor bodyAsset, Action<Exception, GameObject> callback)
        {
            GameObject body = null;
            Exception error = null;
            bool done = false;
            // The manager's callback only records its result in these locals, and the loop below
            // turns that asynchronous reply into a coroutine wait.
            Action<Exception, GameObject> bodyCallback = (e, go) => { error = e; body = go; done = true; };
            AssetBundleManager.instance.InstantiateAsset(bodyAsset, ABLib.AssetBundlePriorityType.High, null, bodyCallback, transform.position, transform.rotation);
            while(!done)
            {
                yield return null;
            }
            if (error != null)
            {
                // A load failure is wrapped with the manager's exception as its inner exception,
                // and no object is passed.
                if (callback != null)
                    callback(new Exception("Unable to load body!", error), null);
                yield break;
            }
            // Passing true keeps the world pose from instantiation, so the body stays where it was
            // placed while becoming a child of the spawn point.
            body.transform.SetParent(transform, true);
            if (callback != null)
                callback(null, body);
        }

        public void SpawnChip(BattleParticipant participant, Action<Exception, GameObject> callback)
        {
            AssetDescriptor? asset = null;
            if (participant.aiChip != null)
                asset = AssetBundleNameHelper.GetAssetForAIChip(participant.aiChip);
            if (!asset.HasValue)
            {
                // Having no chip counts as success with a null object. It is reported at once,
                // without a coroutine, so callers must treat (null, null) as a valid outcome.
                if (callback != null)
                    callback(null, null);
                return;
            }
            SpawnChip(asset.Value, callback);
        }

        public void SpawnChip(AssetDescriptor chipAsset, Action<Exception, GameObject> callback)
        {
            StartCoroutine(SpawnChipCoroutine(chipAsset, callback));
        }

        public IEnumerator SpawnChipCoroutine(AssetDescriptor chipAsset, Action<Exception, GameObject> callback)
        {
            GameObject chip = null;
            Exception error = null;
            bool done = false;
            Action<Exception, GameObject> instanceCallback = (e, go) => { error = e; chip = go; done = true; };
            AssetBundleManager.instance.InstantiateAsset(chipAsset, AssetBundlePriorityType.High, null, instanceCallback, transform.position, transform.rotation);
            while (!done)
            {
                yield return null;
            }
            if (error != null)
            {
                if (callback != null)
                    callback(new Exception("Unable to load chip!", error), null);
                yield break;
            }
            // Unlike the body path, a missing chip with no error is also reported as a failure.
            if (chip == null)
            {
                if (callback != null)
                    callback(new Exception("Null chip!"), null);
                yield break;
            }
            chip.transform.SetParent(transform, true);
            if (callback != null)
                callback(null, chip);
        }
    }
}
