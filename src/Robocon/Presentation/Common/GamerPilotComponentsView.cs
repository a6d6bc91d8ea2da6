/*
 * Shows or hides a set of panels as the gamer-pilot model passes or fails its check. Showing
 * cancels any pending hide, activates the panels and sets each panel's found CanvasGroup alpha to
 * 1. Hiding sets alpha to 0 at once and deactivates the panels at the end of the frame through a
 * coroutine.
 */
using System.Collections;
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerPilotComponentsView : BaseGamerPilotView {
	[SerializeField]
	private GameObject[] panels;

	private Coroutine offRoutine;

	protected override void OnAllChecked(GamerPilotModel model) {
	    // Stopping the pending hide keeps a late Off coroutine from deactivating panels that were
	    // just shown again.
	    if (this.offRoutine != null) {
		this.StopCoroutine (this.offRoutine);
		this.offRoutine = null;
	    }

	    GameObjectUtility.SetActive(this.panels, true);

	    for (int i = 0; i < this.panels.Length; i++) {
		CanvasGroup canvasGroup = panels [i].GetComponentInChildren<CanvasGroup> ();
		if (canvasGroup != null) {
		    canvasGroup.alpha = 1.0f;
		}
	    }
	}

	protected override void OnModelNotChecked (GamerPilotModel model) {
	    for (int i = 0; i < this.panels.Length; i++) {
		CanvasGroup canvasGroup = panels [i].GetComponentInChildren<CanvasGroup> ();
		if (canvasGroup != null) {
		    canvasGroup.alpha = 0;
		}
	    }

	    this.offRoutine = this.StartCoroutine (Off ());
	}

	private IEnumerator Off() {
	    yield return new WaitForEndOfFrame ();
	    GameObjectUtility.SetActive(this.panels, false);
	}
    }
}
