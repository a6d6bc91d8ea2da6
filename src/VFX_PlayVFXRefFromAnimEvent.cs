/*
 * Instantiates a prefab at this object's position and rotation, and logs each call. If the prefab
 * carries an IVFX component, it is set up and played, with its own Dispose passed as the
 * completion callback.
 */
using System.Linq;
using UnityEngine;
using BridaFen.Robocon.Domain.Battle.FX;

public class VFX_PlayVFXRefFromAnimEvent : MonoBehaviour
{
    public void FireVFX(Object prefab)
    {
        GameObject vfxModel = Instantiate(prefab, this.transform.position, this.transform.rotation) as GameObject;

        // A prefab without an IVFX component is still instantiated, but it is never set up, played
        // or disposed.
        var vfx = vfxModel.GetComponent(typeof(IVFX)) as IVFX;
        if (vfx != null)
        {
            vfx.Setup(null, this.transform.position, this.transform.rotation, null, null, null);
            vfx.Play(vfx.Dispose);
        }

        Debug.Log("Fired off VFX: " + prefab + " from AnimEvent. This is a temporary method. Please use VFXFactory instead, to maintain VFX pool.");
    }

    public void PlayOneShot(Object prefab)
    {
        FireVFX(prefab);
    }
}
