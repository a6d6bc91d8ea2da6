/*
 * Holds one participant's thumbnail in the turn bar. Setup binds the participant, robot body and
 * pilot models, chooses between the real and the shadow pilot icon, and keeps the click callback.
 * UpdateSelection sets the thumbnail's slot index, its overlay and whether its button can be
 * pressed. LateUpdate then eases the x position toward that slot every frame. ToggleIcons switches
 * between the chosen pilot icon and the robot icon, and OnIconClick passes the participant's ref
 * to the callback.
 */
using System;
using BridaFen.Common;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class BattleParticipantTurnBarThumbnail : MonoBehaviour
    {
        [SerializeField]
        private BattleParticipantModel _battleParticipantModel;
        [SerializeField]
        private RobotBodyModel _participantBodyModel;
        [SerializeField]
        private PilotModel _participantPilotModel;
        [SerializeField]
        private GameObject _pilotIcon;
        [SerializeField]
        private GameObject _shadowPilotIcon;
        /// <summary>
        /// Holds whichever pilot icon Setup chose; ToggleIcons drives only that one.
        /// </summary>
        private GameObject _pilotIconGameObject;
        [SerializeField]
        private GameObject _robotIcon;
        [SerializeField]
        private Button _iconButton;
        [SerializeField]
        private Image _iconOverlay;
        [SerializeField]
        private RectTransform _rectTransform;
        [Inspect]
        private int _index;
        private Action<ParticipantRef, bool> _thumbnailDelegate;

        // Fields: Layout control
        [SerializeField]
        private int _padding = 10;
        [SerializeField]
        private float _alignSpeedFactor = 0.2f;

        /// <summary>
        /// Falls back to a width of 80 when no RectTransform is assigned.
        /// </summary>
        private float SizeWidth => _rectTransform != null ? _rectTransform.sizeDelta.x : 80f;
        /// <summary>
        /// Example: width 80, padding 10 and index 3 give 270.
        /// </summary>
        private float CalculatedPosition => (SizeWidth + _padding) * _index;

        public int Index => _index;
        public IBattleParticipant Participant => _battleParticipantModel == null ? null : _battleParticipantModel.Participant;

        public void Awake()
        {
            // Runs before Setup, so no pilot icon is chosen yet; only the robot icon is set active
            // here.
            ToggleIcons(false);
        }

        public void Setup(IBattleParticipant participant, Action<ParticipantRef, bool> clickAction)
        {
            _battleParticipantModel.SetModel(participant);
            _participantBodyModel.SetModel(participant.Robot);
            // A wave's enemies fly without a pilot (their portrait is the shadow one below).
            _participantPilotModel.SetModel(participant.Pilot != null ? participant.Pilot.MasterPilot : null);

            // The real pilot icon is used in PvP, for bosses and for team 0; otherwise the shadow
            // icon is used.
            if (BridaFen.Common.Singleton.Singleton<BattleService>.instance.IsCurrentBattlePvP || _battleParticipantModel.IsBoss || _battleParticipantModel.TeamID == 0)
            {
                _shadowPilotIcon.SetActive(false);
                // The icon that is not chosen is switched off here; the chosen one's visibility is
                // left to ToggleIcons.
                _pilotIconGameObject = _pilotIcon;
            }
            else
            {
                _pilotIcon.SetActive(false);
                _pilotIconGameObject = _shadowPilotIcon;
            }

            _thumbnailDelegate = clickAction;
        }

        public void UpdateSelection(bool selectable, bool selected, int iconIndex)
        {
            _index = iconIndex;
            // The overlay covers thumbnails that are not selected.
            _iconOverlay.enabled = !selected;
            _iconButton.interactable = selectable;
        }

        public void ToggleIcons(bool activePilot)
        {
            if (_pilotIconGameObject != null)
            {
                _pilotIconGameObject.SetActive(activePilot);
            }
            if (_robotIcon != null)
            {
                _robotIcon.SetActive(!activePilot);
            }
        }

        public void OnIconClick()
        {
            // Reads the participant through the model, so Setup must have run before a click.
            ParticipantRef participantRef = _battleParticipantModel.Participant.GetRef();
            if (_thumbnailDelegate != null)
            {
                _thumbnailDelegate(participantRef, true);
            }
        }

        void LateUpdate()
        {
            var currentPosition = transform.localPosition;
            // Within 1 unit of the slot the thumbnail stops moving instead of making endless tiny
            // steps.
            if (Math.Abs(currentPosition.x - CalculatedPosition) > 1f) // Deadzone
            {
                // Each frame covers 0.2 of the remaining distance on x only. Example: from 0
                // toward 270 it moves to 54, then to 97.2, and so on until it is within 1 unit.
                transform.localPosition += new Vector3((CalculatedPosition - transform.localPosition.x) * _alignSpeedFactor, 0f);
            }
        }
    }
}
