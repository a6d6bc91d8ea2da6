/*
 * Two views of ArenaModel. ArenaLevelView accepts every model and writes the unlock level into its
 * Text through Format. ArenaView shows the lock panel and disables the button while the arena is
 * locked, and skips either reference if it is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Scripts.PlayModeScene
{
    public class ArenaLevelView : SingleEventView< Text, ArenaModel >
    {
        public string Format = "UNLOCKED AT LVL {0}";

        protected override bool CheckModel(ArenaModel model)
        {
            return true;
        }

        protected override void OnAllChecked(ArenaModel model)
        {
            // Example: with the default Format and unlock level 12 the text reads "UNLOCKED AT LVL
            // 12".
            _uiComponent.text = string.Format(Format, model.UnlockLevel);
        }
    }

    public class ArenaView : MonoEventView<ArenaModel>
    {
        [SerializeField]
        GameObject _arenaPanel;
        [SerializeField]
        Transform _arenaParent;

        [SerializeField]
        GameObject _lockPanel;
        [SerializeField]
        Button _button;


        protected override void OnModelUpdate(ArenaModel model)
        {
            if (_lockPanel != null)
                _lockPanel.SetActive(model.IsLocked);

            if (_button != null)
            {
                _button.interactable = !model.IsLocked;
            }
        }
    }
}
