/*
 * Fills a container with one card per league of the assigned event. Awake and OnEnable first clear
 * old content, so re-enabling rebuilds the list rather than adding to it. Nothing is spawned
 * without an instantiator, an EventModel or its Event. LoadAll reads the leagues for the event id
 * from master data, spawns the prefab per league, binds the league to the card's model and names
 * the card.
 */
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Presentation.Scripts.ArenaModeScene
{
	using System.Collections.Generic;
	using UnityEngine;
	using BridaFen.Common;
	using BridaFen.MVP.Common;
	using BridaFen.MVP.ResourceLoader;
	using ThriftMasterData;

	[RequireComponent(typeof(PrefabInstantiator))]
	public class LeaguePopulator : MonoBehaviour
	{
		[SerializeField] protected PrefabInstantiator _leaguePrefab;
		[SerializeField] private EventModel _event;

		private void Awake()
		{
			if (_leaguePrefab == null)
			{
				return;
			}
			_leaguePrefab.ClearContent();

			if (_event == null)
			{
				return;
			}
		}

		private void OnEnable()
		{
			if (_leaguePrefab == null)
			{
				return;
			}

			_leaguePrefab.ClearContent();

			if (_event == null)
			{
				return;
			}

			if (_event.Event == null)
			{
				return;
			}

			LoadAll();
		}

		private void LoadAll()
		{
			_leaguePrefab.ClearContent();

			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			// Leagues come from master data keyed by the assigned event's Id.
			List<ArenaLeague> leagues = masterData.GetLeagues(_event.Event.Id);

			foreach (ArenaLeague arenaLeague in leagues)
			{
				var leagueInst = _leaguePrefab.InstantiateResource();
				// A failed spawn skips only that league.
				if (leagueInst == null)
				{
					continue;
				}
				var model = leagueInst.FindComponentBottom<ArenaLeagueModel>();
				model.SetModel(arenaLeague);
				// The object name carries the league name for the hierarchy, e.g. "[League Gold]".
				leagueInst.name = string.Format("[League {0}]", arenaLeague.Name);
			}
		}
	}
}
