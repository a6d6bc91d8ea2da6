/*
 * Holds the current gamer and keeps the models that depend on it up to date. On Awake it loads the
 * gamer from the model manager. While enabled with _updateOnChange set, it runs the manager's
 * OnChange coroutine with a 1-second argument, which calls SetModel when the gamer changes. Each
 * SetModel pushes the stats and VIP level to child models, then raises the model event and finally
 * the serialized UnityEvent, so inspector hooks run after code listeners.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using System;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GamerModel : MonoEventModel<GamerModel>
	{
		[SerializeField]
		private bool _updateOnChange = true;

		[SerializeField]
		private GamerStatsModel _stats;

		[SerializeField]
		private VIPLevelModel _vipLevel;

		[SerializeField]
		private UnityEvent _onModelUpdate;

		private Coroutine _runningCoroutine;

		private Gamer _model;

		public Gamer Gamer
		{
			get
			{
				return this._model;
			}
		}

		public override bool IsEmpty
		{
			get
			{
				return this._model == null;
			}
		}

		private void Awake()
		{
			SuperNovaModelManager instance = SuperNovaModelManager.Instance;
			Gamer model = instance.Get<Gamer>();
			this.SetModel(model);
		}

		private void OnEnable()
		{
			if (this._updateOnChange)
			{
				// Stopping any earlier coroutine first means each re-enable leaves a single
				// watcher running, not one more.
				if (this._runningCoroutine != null)
				{
					base.StopCoroutine(this._runningCoroutine);
					this._runningCoroutine = null;
				}
				this._runningCoroutine = base.StartCoroutine(SuperNovaModelManager.Instance.OnChange<Gamer>(1f, this.SetModel));
			}
		}

		public void RefreshModel()
		{
			// Re-applying the same gamer pushes child models again and raises both events again,
			// so listeners read any in-place changes.
			this.SetModel(this._model);
		}

		public void SetModel(Gamer gamer)
		{
			if (gamer == null)
			{
				this._model = null;
				this.UpdateStats(null);
				this.UpdateVIPLevel(null);
				base.RaiseEvent(this);
				this.RaiseUnityEvent();
				return;
			}
			this._model = gamer;
			this.UpdateStats(this._model.Stats);
			this.UpdateVIPLevel(this._model.VIP);
			base.RaiseEvent(this);
			this.RaiseUnityEvent();
		}

		private void UpdateStats(GamerStats stats)
		{
			if (this._stats == null)
			{
				return;
			}
			this._stats.SetModel(stats);
		}

		private void UpdateVIPLevel(VIPLevel level)
		{
			if (this._vipLevel == null)
			{
				return;
			}
			this._vipLevel.SetModel(level);
		}

		private void RaiseUnityEvent()
		{
			if (this._onModelUpdate == null)
			{
				return;
			}
			this._onModelUpdate.Invoke();
		}
	}
}
