/*
 * Drives a robot's Animator from a requested movement speed by picking a gait and a playback-speed
 * multiplier. Awake finds the Animator and reads the gait speed table and the reverse speed from
 * RobotConfig. Start sorts the table ascending, and SetAnimState writes the chosen gait to
 * MoveDirection and the multiplier to SpeedCoefficient. MoveDirection is 0 when idle, 1 to N for
 * the N forward gaits and -1 for reverse.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle {
    [RequireComponent (typeof (RobotConfig))]
    public class AnimGaitHelper : MonoBehaviour {

        private struct GaitAndSpeedCoefficient {
            public int    Gait;
            public float  SpeedCoefficient;

            public GaitAndSpeedCoefficient(int gait, float speed) {
                Gait = gait;
                SpeedCoefficient = speed;
            }
        }
        
        private RobotConfig _config;
        public float[] gaitSpeeds;
        public float reverseGaitSpeed;
        private Animator anim;
        
        void Awake() {
            // CullingModeをAlwaysAnimateにするとanimNullを返すことがあるらしいので、回避用
            // 原因は不明
            anim = GetComponent<Animator>();
            if (anim == null) {
                anim = GetComponentInChildren<Animator>();
            }
            _config = GetComponent<RobotConfig>();
            gaitSpeeds = _config.animGaitConfig.gaitSpeeds;
            reverseGaitSpeed = _config.animGaitConfig.reverseGaitSpeed;
        }

        void Start() {
            if (gaitSpeeds.Length < 1) {
                Debug.LogWarning(this + "AnimGaitHelper requires data for at least 1 gait, but has none.");
            }
            // Ascending order is needed because GetGaitAndSpeedCoefficient takes the last entry
            // below the target speed.
            System.Array.Sort(gaitSpeeds);
        }

        public void SetAnimState(float targetSpeed, bool backwards = false) {
            GaitAndSpeedCoefficient result;
            if (!backwards) {
                result = GetGaitAndSpeedCoefficient(targetSpeed);
            } else {
                result = GetReverseGaitAndSpeedCoefficient(targetSpeed);
            }

            anim.SetInteger("MoveDirection", result.Gait);
            anim.SetFloat("SpeedCoefficient", result.SpeedCoefficient);

        }

        private GaitAndSpeedCoefficient GetGaitAndSpeedCoefficient (float targetSpeed) {
            // Zero speed, or no gait data, gives MoveDirection 0 with multiplier 1.
            if (targetSpeed == 0.0f || gaitSpeeds.Length == 0) {
                return new GaitAndSpeedCoefficient(0, 1);
            }

            // floatの精度の問題で「targetSpeed >= gaitSpeeds []」を使えないケースがある
            var gait = 0;
            // Picks the highest index whose speed is below the target, or 0 if none is. With
            // speeds {1, 2, 4} and target 3, index 1 is chosen, giving MoveDirection 2 and
            // multiplier 1.5; a target of 0.5 gives MoveDirection 1 and multiplier 0.5.
            for (int i = 0; i < gaitSpeeds.Length; i++) {
                if (gaitSpeeds[i] < targetSpeed)
                {
                    gait = i;
                }
            }

            float speedCoefficient = targetSpeed / gaitSpeeds[gait];
            return new GaitAndSpeedCoefficient (gait + 1, speedCoefficient);
        }

        private GaitAndSpeedCoefficient GetReverseGaitAndSpeedCoefficient (float targetSpeed) {
            // Reverse always uses gait -1, scaled by the single reverse speed.
            var speedCoefficient = targetSpeed / reverseGaitSpeed;
            return new GaitAndSpeedCoefficient (-1, speedCoefficient);
        }
    }
}
