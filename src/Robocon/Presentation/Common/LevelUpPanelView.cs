/*
 * Fills the level-up panel from a LevelUpModel each time it updates. It shows player level, robot
 * max level and max energy as previous, current and gain, the campaign and arena bonus energy, and
 * a bulleted list of what the new level unlocks. The robot and energy rows show their previous
 * value and gain only when the gain is at least one. The unlock list draws on the model's Gamer
 * for stores, gachas and features, in that order, and fits them into a fixed set of Text slots.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
    
    public class LevelUpPanelView : MonoEventView<LevelUpModel> {
        [SerializeField] private Text _currentLevel;
        [SerializeField] private Text _previousLevel;
        [SerializeField] private Text _differenceLevel;
        [SerializeField] private Text _currentRobotMaxLevel;
        [SerializeField] private Text _previousRobotMaxLevel;
        [SerializeField] private GameObject _previousRobotMaxLevelPanel;
        [SerializeField] private Text _differenceRobotMaxLevel;
        [SerializeField] private Text _currentMaxEnergy;
        [SerializeField] private Text _previousMaxEnergy;
        [SerializeField] private GameObject _previousMaxEnergyPanel;
        [SerializeField] private Text _differenceMaxEnergy;
        [SerializeField] private Text _BonusEnergy;
        [SerializeField] private Text _ArenaBonusEnergy;
        [SerializeField] private GameObject _ArenaBonusPanel;
        [SerializeField] private GameObject _UnlockPanel;
        [SerializeField] private Text[] _unlockElements;

        protected override void OnModelUpdate(LevelUpModel model)
        {
            _currentLevel.text = string.Format ("{0}", model.CurrentPlayerLevel);
            _previousLevel.text = string.Format ("{0}", model.PreviousPlayerLevel);
            _differenceLevel.text = string.Format ("+{0}", model.DifferencePlayerLevel);

            _currentRobotMaxLevel.text = string.Format ("{0}", model.MaxRobotLevel);
            // A gain of 0 or less hides the previous value and the +N label, leaving only the
            // current value; e.g. going from 25 to 30 shows 25 and +5.
            if(model.DifferenceMaxRobotLevel < 1) {
                _previousRobotMaxLevelPanel.SetActive (false);
                _previousRobotMaxLevel.gameObject.SetActive (false);
                _differenceRobotMaxLevel.gameObject.SetActive (false);

            } else {
                _previousRobotMaxLevelPanel.SetActive (true);
                _previousRobotMaxLevel.gameObject.SetActive (true);
                _differenceRobotMaxLevel.gameObject.SetActive (true);
                _previousRobotMaxLevel.text = string.Format ("{0}", model.PreviousMaxRobotLevel);
                _differenceRobotMaxLevel.text = string.Format ("+{0}", model.DifferenceMaxRobotLevel);
            }

            _currentMaxEnergy.text = string.Format ("{0}", model.CurrentMaxEnergy);
            // Same rule as the robot row, applied to max energy.
            if(model.DifferenceMaxEnergy < 1) {
                _previousMaxEnergyPanel.SetActive (false);
                _previousMaxEnergy.gameObject.SetActive (false);
                _differenceMaxEnergy.gameObject.SetActive (false);
            } else {
                _previousMaxEnergyPanel.SetActive (true);
                _previousMaxEnergy.gameObject.SetActive (true);
                _differenceMaxEnergy.gameObject.SetActive (true);
                _previousMaxEnergy.text = string.Format ("{0}", model.PreviousMaxEnergy);
                _differenceMaxEnergy.text = string.Format ("+{0}", model.DifferenceMaxEnergy);
            }

            _BonusEnergy.text = string.Format ("{0}", model.BonusEnergy);
            _ArenaBonusEnergy.text = string.Format ("{0}", model.ArenaBonusEnergy);
            // The arena bonus row is shown only when the arena_enabled key reads true; it defaults
            // to hidden.
            _ArenaBonusPanel.SetActive (KeyValue.GetValue<bool>("arena_enabled", false));

            // The stat texts above are already written before this check, so a model without a
            // Gamer still shows its numbers and only the unlock list is hidden.
            if (model.GamerModel == null) {
                _UnlockPanel.SetActive (false);
                return;
            }
                

            List<FeatureUnlocks> features = model.GamerModel.GetFeatureUnlocksByPlayerLevel ();
            List<Store> storesUnlocked = model.GamerModel.GetStoresUnlockedByCurrentLevel ();
            List<Gacha> gachasUnlocked = model.GamerModel.GetGachasUnlockedByCurrentLevel ();
            // With nothing unlocked, the panel hides and the slots keep whatever state they had.
            if (features.Count == 0 && storesUnlocked.Count == 0 && gachasUnlocked.Count == 0) {
                _UnlockPanel.SetActive (false);
                return;
            }

            _UnlockPanel.SetActive (true);
            int len = _unlockElements.Length;
            int index = 0;

            // Each of the three loops stops once index reaches the slot count, so later categories
            // lose entries first; e.g. 2 stores, 1 gacha and 4 features in 5 slots show both
            // stores, the gacha and two features.
            for (int i = 0, count = storesUnlocked.Count; i < count; i++) {
                if (index >= len)
                    break;
                Store storeUnlocked = storesUnlocked [i];
                _unlockElements[index].text = string.Format ("• {0}", storeUnlocked.Name.ToUpper ());
                index++;
            }

            for (int i = 0, count = gachasUnlocked.Count; i < count; i++) {
                if (index >= len)
                    break;
                Gacha gachaUnlocked = gachasUnlocked [i];
                _unlockElements[index].text = string.Format ("• {0}", gachaUnlocked.Name.ToUpper ());
                index++;
            }

            for (int i = 0, count = features.Count; i < count; i++) {
                if (index >= len)
                    break;
                FeatureUnlocks feature = features[i];
                _unlockElements [index].text = string.Format ("• {0}", feature.DisplayName.ToUpper ());
                index++;
            }

            // Hides unused slots; slots written above are not re-activated here.
            for (; index < _unlockElements.Length; index++) {
                _unlockElements [index].gameObject.SetActive (false);
            }
        }
    }
}
