/*
 * Chooses which campaign or daily-mode world map to show, loads its prefab asynchronously through
 * the asset bundle manager, and wires the instantiated map into the scene's labels, section views
 * and section selector. An InitializeMap overload settles the starting world and sets index,
 * stageId or regionId; LoadMap shows the spinner and requests the asset; OnAssetComplete either
 * pushes an error popup or calls SetMap. SetMap replaces the previous map, fills normal or daily
 * views, selects a section and raises mapSet. Next and Previous move index through _worlds and
 * reload.
 */
using System;
using BridaFen.ABLib;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.App.AssetBundles;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.Loading;
using BridaFen.Robocon.Domain.Networking.Responses;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
    public class WorldPopulator : MonoBehaviour
    {
        /// <summary>
        /// Instantiated map owned by this object; SetMap destroys it before adopting the next one.
        /// </summary>
        private GameObject _currentMap;

        [SerializeField]
        private Text _worldLabel;

        [SerializeField]
        private Text _subText;
        
        [SerializeField]
        private SpinnerViewController _loadingSpinner;

        [SerializeField]
        private SectionView _normalView;

        [SerializeField]
        private SectionView _hardView;

        [SerializeField]
        private SectionView _hellView;

        [SerializeField]
        private SectionGroupController _sectionController;

        [SerializeField]
        private DailyModeModel _dailyModel;

        /// <summary>
        /// Worlds available for the current mode, filled by InitializeMap; index points into this
        /// array.
        /// </summary>
        private GamerWorld[] _worlds;

        /// <summary>
        /// Null means campaign mode; SetMap uses it to choose between _SetNormalMode and
        /// _SetDailyMode.
        /// </summary>
        private GamerProgressDailyMode _dailyMode;

        /// <summary>
        /// Position of the shown world in _worlds; the search loops add to its current value rather
        /// than assigning it.
        /// </summary>
        int index;
        /// <summary>
        /// Nonzero makes SetMap select the section holding this stage; Next and Previous reset it
        /// to 0.
        /// </summary>
        int stageId;
        /// <summary>
        /// Nonzero makes SetMap select this region's section; _SetRegion clears it, so it affects
        /// only one load.
        /// </summary>
        int regionId;

        /// <summary>
        /// Raised at the end of SetMap with the world id of _worlds[index].
        /// </summary>
        public event Action<int> mapSet;

        /// <summary>
        /// Starts on the world containing the given region, always in campaign mode.
        /// </summary>
        public void InitializeMap(Region region)
        {
            regionId = region.Id;
		
            CampaignProgress progress =
                SuperNovaModelManager.Instance.Get<CampaignProgress>();
            _worlds = progress.GetAvailableWorlds(World.ModeType.Campaign);

            // With worlds 10, 20, 30 and region.WorldId 20, index rises from 0 to 1 and the loop
            // stops; with no match it ends equal to _worlds.Length.
            foreach (GamerWorld world in _worlds)
            {
                if (world.WorldId == region.WorldId)
                {
                    break;
                }

                index++;
            }

            LoadMap(region.WorldId);
        }	

        /// <summary>
        /// Resolves the starting stage and world. For campaign (mode null), s is the last campaign
        /// stage, replaced by the gamer's pending stage if flagged, otherwise by the next stage. An
        /// explicit stage always wins over s.
        /// </summary>
        public void InitializeMap(Stage stage, GamerProgressDailyMode mode)
        {
            _dailyMode = mode;

            Stage s = null;

            CampaignProgress progress =
                SuperNovaModelManager.Instance.Get<CampaignProgress>();	
            if(mode == null)
            {
                _worlds = progress.GetAvailableWorlds(World.ModeType.Campaign);
                s = progress.LastCampaignStage;

                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                // One-shot flag: cleared below even when the id is unknown, so later loads fall
                // back to the next campaign stage.
                if(gamer.CheckStageId)
                {
                    MasterData masterData = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                    // If the id is missing from master data, s stays the last campaign stage and
                    // stageId is unchanged.
                    if(masterData.Stage.ContainsKey(gamer.StageId))
                    {
                        s = masterData.Stage[gamer.StageId];
                        stageId = gamer.StageId;
                    }
                    gamer.CheckStageId = false;
                }
                else
                {
                    Stage next = progress.NextCampaignStage;

                    if (next != null)
                    {
                        s = next;
                    }
                }
            }
            else
            {
                // In daily mode s stays null, so without an explicit stage the first available
                // world is loaded.
                _worlds = progress.GetAvailableWorlds(mode.ModeId);
            }
		
            if (stage == null)
            {
                if (s != null)
                {
                    foreach (GamerWorld world in _worlds)
                    {
                        if (world.WorldId == s.WorldId)
                        {
                            break;
                        }
                        index++;
                    }				
				
                    LoadMap(s.WorldId);
                }
                else
                {
                    // Reads _worlds[0], so at least one available world is required here.
                    LoadMap(_worlds[0].WorldId);
                }
            }
            else
            {
                foreach (GamerWorld world in _worlds)
                {
                    if (world.WorldId == stage.WorldId)
                    {
                        break;
                    }
                    index++;
                }

                // Remembered so SetMap selects this stage's section once the map arrives.
                stageId = stage.Id;

                LoadMap(stage.WorldId);
            }
        }

        /// <summary>
        /// Starts an async load of the chapter map; the spinner is shown here until the completion
        /// callback, and SetMap runs only from it.
        /// </summary>
        private void LoadMap(int id)
        {
            if (_loadingSpinner != null)
            {
                _loadingSpinner.Show(null);
            }

            const AssetBundlePriorityType lastMapBundlePriorityType = AssetBundlePriorityType.Foreground;
            var assetDescriptor = AssetBundleNameHelper.GetAssetForWorldMap(id);
            Singleton<AssetBundleManager>.instance.InstantiateAsset<GameObject>(
                assetDescriptor
                , lastMapBundlePriorityType
                , OnAssetProgress
                , OnAssetComplete
            );
        }
            
        /// <summary>
        /// Progress reports are received but ignored.
        /// </summary>
        void OnAssetProgress(float progress)
        {
        }

        private void OnAssetComplete(Exception e, GameObject obj)
        {
            if (_loadingSpinner != null)
            {
                _loadingSpinner.Hide(null);
            }
            // A thrown error or a null object both count as failure; the popup's only button
            // returns to the home scene.
            if (e != null || obj == null)
            {
                var requestData = new MessagePopupRequestData(MessageType.Error);
                requestData.Message = "Error loading map. Please try again.";
                requestData.AddButton("GO TO HOME", OnAssetLoadError);
                SingletonUnit<PopupSystemController>.instance.Push(
                    new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", requestData));
            }
            else
            {
                SetMap(obj);
            }
        }

        private void OnAssetLoadError()
        {
            // PushAndClearStack replaces the scene stack with HomeScene.
            SingletonUnit<SceneSystemController>.instance.Push(
                new SceneRequestModel("HomeScene", SceneRequestType.PushAndClearStack));
        }

        private void _CleanMap()
        {
            if (_currentMap != null)
            {
                Destroy(_currentMap);
                _currentMap = null;
            }
        }

        private void _ResetMap(GameObject map)
        {
            _currentMap = map;
            // Reparents under this object, then resets scale, position and offsets. Zero offsets
            // make the RectTransform edges sit exactly on its anchors.
            _currentMap.transform.SetParent(this.gameObject.transform);
            _currentMap.transform.localScale = Vector3.one;
            _currentMap.transform.localPosition = Vector3.zero;
            (_currentMap.transform as RectTransform).offsetMax = Vector2.zero;
            (_currentMap.transform as RectTransform).offsetMin = Vector2.zero;
        }

        /// <summary>
        /// Campaign setup: the label shows the world name, and each difficulty view takes its panel
        /// from the loaded map.
        /// </summary>
        void _SetNormalMode(Map mapController)
        {
            _worldLabel.text = _worlds[index].World.Name; 
            _normalView.MainPanel = mapController.NormalPanel;
            _hardView.MainPanel = mapController.HardPanel;
            _hellView.MainPanel = mapController.HellPanel;
        }

        /// <summary>
        /// Daily setup: the label and the shown subtext come from the mode, and the map itself is
        /// given the daily mode data.
        /// </summary>
        void _SetDailyMode(Map mapController)
        {
            _dailyModel.SetData(_dailyMode);
            _worldLabel.text = _dailyMode.Mode.Name;
            _subText.gameObject.SetActive(true);
            _subText.text = _dailyMode.Mode.Description; 
            mapController.SetDailyMode(_dailyMode);
        }
		
        void _SetStage() //This function is for looking at different worlds with a known stage
        {
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            Stage stage = null;

            if (masterData.Stage.ContainsKey(stageId))
            {
                stage = masterData.Stage[stageId];
            }
            if (stage != null)
            {
                Region region = masterData.Region[stage.RegionId];
                // This local index is a section index and shadows the world index field.
                var index = Const.RegionToIndex(region);
                _sectionController.Select(index);
            }
            else
            {
                // Falls back to the previous selection when stageId is not in master data.
                _sectionController.Select(_sectionController.LastSelectedIndex);
            }
        }
		
        void _SetRegion() //This function is for looking at different worlds with a known Region
        {
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            
            Region region = masterData.Region[regionId];
            var index = Const.RegionToIndex(region);
            _sectionController.Select(index);
			
            // Cleared so later map loads from Next or Previous do not jump back to this region.
            regionId = 0;
        }
        
        public void SetMap(GameObject map)
        {
            _CleanMap();
            _ResetMap(map);
            Map mapController = _currentMap.GetComponentInChildren<Map>();
			
            if (_dailyMode == null)
            {
                _SetNormalMode(mapController);
            }
            else
            {
                _SetDailyMode(mapController);
            }

            // Section choice order: the known stage first, then the known region, otherwise the
            // last selected section.
            if (stageId != 0)
            {
                _SetStage();
            }
            else if (regionId != 0)
            {
                _SetRegion();
            }
            else
            {
                _sectionController.Select(_sectionController.LastSelectedIndex);
            }

            // Shown only after the views and section are set up.
            _currentMap.SetActive(true);

            if (mapSet != null)
            {
                // Uses the field index, not the section index chosen above.
                mapSet(_worlds[index].WorldId);
            }
        }

        public void Next()
        {
            // Clamped to the last world, so at the end the same map is loaded again.
            index++;
			
            if (index >= _worlds.Length)
            {
                index = _worlds.Length - 1;
            }
            // Cleared so the new world's section is not forced by a stage from another world.
            this.stageId = 0;
            LoadMap(_worlds[index].WorldId);
        }

        public void Previous()
        {
            // Clamped to 0, so at the start the first map is reloaded.
            index--;
			
            if (index < 0)
            {
                index = 0;	
            }
            this.stageId = 0;
            LoadMap(_worlds[index].WorldId);
        }
    }
}
