/*
 * Fills a container with one prefab per general bucket of the current gacha, each time the gacha
 * model changes. Each new instance's GachaBucketModel gets its bucket, and that model then updates
 * its own product link and listeners.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using System.Collections.Generic;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaGeneralBucketsInstantiator : MonoEventController<GachaModel>
	{
		[SerializeField]
		private PrefabInstantiator _loader;

		protected override void Awake()
		{
			base.Awake();
			// A missing instantiator is logged once here, and OnModelUpdate then returns early on
			// every update.
			if (this._loader == null)
			{
				Debug.LogError("Could not find required component PrefabInstantiator");
				return;
			}
		}

		protected override void OnModelUpdate(GachaModel model)
		{
			if (this._loader == null)
			{
				return;
			}
			if (model == null)
			{
				return;
			}
			if (model.Gacha == null)
			{
				return;
			}
			// Old entries are cleared before any model checks on the buckets run, so a gacha with
			// no general buckets ends with an empty container.
			this._loader.ClearContent();
			List<GachaBucket> list = model.Gacha.GeneralBuckets;
			foreach (GachaBucket bucket in list)
			{
				this.InstantiateItem(bucket);
			}
		}

		private void InstantiateItem(GachaBucket bucket)
		{
			if (bucket == null)
			{
				return;
			}
			// A null instance or a prefab without a GachaBucketModel leaves that bucket
			// undisplayed.
			GameObject gameObject = this._loader.InstantiateResource();
			if (gameObject == null)
			{
				return;
			}
			GachaBucketModel model = ComponentUtility.FindComponentBottom<GachaBucketModel>(gameObject, true);
			if (model != null)
			{
				model.SetModel(bucket);
			}
		}
	}
}
