/*
 * Shows or hides one object in Awake, depending on whether the current Gamer's level reaches a
 * threshold. When a master-data key is set, its value replaces the inspector threshold.
 */
using UnityEngine;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation
{
	public class ActivateGameObjectsAccordingUserLevel:MonoBehaviour
	{

		[SerializeField] GameObject gameObjectElement;
		[SerializeField] int minPlayerLevel = 1;
		[SerializeField] string dataModelKey = string.Empty;

		void Awake()
		{
			Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

			if(!string.IsNullOrEmpty(dataModelKey))
			{
				minPlayerLevel = ThriftMasterData.KeyValue.GetIntValue(dataModelKey, 0);
			}

			if(gameObjectElement == null)
			{
				// With no target assigned, this component's own object is toggled.
				gameObjectElement = gameObject;
			}
			gameObjectElement.SetActive(gamer.CurrentLevel >= minPlayerLevel);
		}

	}
}
