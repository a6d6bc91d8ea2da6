/*
 * Debug toggle that pauses or resumes every participant of the current wave and sets the global
 * time scale to 0 or 1. The controller is found once in Awake, and the participants are read fresh
 * on each toggle.
 */
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle.DebugMenu
{
    public class PauseDebugToggle : MonoBehaviour
    {
        private BattleSceneController _sceneController;

        private void Awake()
        {
            _sceneController = FindObjectOfType<BattleSceneController>();
        }

        public void Toggle(bool isOn)
        {
            if (isOn)
            {
                foreach (IBattleParticipant battleParticipant in _sceneController.Battle.CurrentWave.Participants)
                {
                    battleParticipant.Pause();
                }

                // A time scale of 0 also stops WaitForSeconds and any code driven by
                // Time.deltaTime. Resuming sets the scale to 1, which overrides any value set by
                // the time scale slider.
                Time.timeScale = 0;
            }
            else
            {
                foreach (IBattleParticipant battleParticipant in _sceneController.Battle.CurrentWave.Participants)
                {
                    battleParticipant.UnPause();
                }

                Time.timeScale = 1;
            }
        }
    }
}
