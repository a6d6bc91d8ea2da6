/*
 * Plays a dialogue cut-in whose lines master data returns for the popup's int id. Initialize
 * collects the distinct characters in order of first appearance, adds them to the character list
 * and shows the first line. NextDialogue adds one line per call and closes after the last one.
 * ShowAll adds every remaining line at once and moves the index to the end, so the next
 * NextDialogue closes the popup.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using System.Collections.Generic;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class DialogueCutInPopupController : BasePopupController<int>
    {
        private const string PLAYER_PREFS_PREFIX = "DIALOGUE_CUT_IN_PRESENTATION:";

        [SerializeField]
        private CutInMessageController _messageController;

        [SerializeField]
        private CutInCharacterListController _characterController;

        [SerializeField]
        private GameObject _messageContainer;

        [SerializeField]
        private Button _showAllButton;

        private List<CutinCharacter> _characters;

        private List<CutinText> _texts;

        private int _currentIndex = -1;
        
        public override void Initialize()
        {
            _characters = new List<CutinCharacter>();
            
            MasterData M = SuperNovaModelManager.Instance.Get<MasterData>();
            
            _texts = M.GetCutInsById(_modelData);

            // With no lines the message container is still shown, but no characters or messages
            // are added.
            if (_texts == null || _texts.Count <= 0)
            {
                GameObjectUtility.SetActive(_messageContainer, true);
                return;
            }

            // Showing all lines is only offered when there is more than one line.
            _showAllButton.interactable = _texts.Count > 1;

            for (var i = 0; i < _texts.Count; i++)
            {
                // Lines with CharId 0 are skipped here, so they add no character to the list.
                if (_texts[i].CharId == 0)
                {
                    continue;
                }

                CutinCharacter character = _texts[i].Character;

                if (!_characters.Contains(character))
                {
                    _characters.Add(character);
                }
            }

            StartMessages();
        }

        private void StartMessages()
        {
            GameObjectUtility.SetActive(_messageContainer, true);


            for (var i = 0; i < _characters.Count; i++)
            {
                _characterController.AddCharacter(_characters[i]);
            }

            NextDialogue();
        }

        public void NextDialogue()
        {
            _currentIndex++;

            if (_currentIndex >= _texts.Count)
            {
                Close();
                return;
            }


            _messageController.AddMessage(_texts[_currentIndex]);
        }

        public void ShowAll()
        {
            _currentIndex++;

            for (int i = _currentIndex; i < _texts.Count; i++)
            {
                _messageController.InstantAddMessage(_texts[i]);
            }

            _currentIndex = _texts.Count;
        }

        [ContextMenu("Close Popup")]
        public override void Close()
        {
            base.Close();
        }
    }
}
