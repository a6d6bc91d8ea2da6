/*
 * Builds floating damage text from a model that is either an IDamageInfo or a DamageSkillEffect
 * carrying one. SetupPrimitive shows the affinity icon, picks a team-based colour, writes the
 * total damage and stores the normal or critical animation name that ChooseAnimation returns
 * later. A model of neither kind shows "0" in the default normal colour with no icon.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class DamageTextVFX : AnimationTextVFX
    {
        [SerializeField] private Color _defaultNormalColor = Color.white;
        [SerializeField] private Color _defaultCriticalColor = Color.red;
        [SerializeField] private Color _defaultAbsorbedColor = Color.blue;
        [SerializeField] private GameObject _affinityIconThermal;
        [SerializeField] private GameObject _affinityIconElectrical;
        [SerializeField] private GameObject _affinityIconPhysical;
        [SerializeField] private string _normalAnimation = "normal";
        [SerializeField] private string _criticalAnimation = "critical";
        [SerializeField] private Color[] _teamNormalColors;
        [SerializeField] private Color[] _teamCriticalColors;
        [SerializeField] private Color[] _teamAbsorbedColors;

        private string _animation;

        protected override void SetupPrimitive()
        {
            // Direct damage info wins. A DamageSkillEffect is unwrapped only as a fallback, and
            // any other model leaves damage null.
            var damage = Model as IDamageInfo;
            if (damage == null)
            {
                var effect = Model as DamageSkillEffect;
                if (effect != null)
                {
                    damage = effect.DamageInfo;
                }
            }

            LoadAffinityIcon(damage);

            color = GetDamageColor(damage);
            text = damage != null
                ? damage.GetTotalDamage()
                    .ToString() 
                : "0";
            _animation = damage != null && damage.IsCritical() ? _criticalAnimation : _normalAnimation;
        }

        /// <summary>
        /// All three icons are hidden first so a reused instance never keeps the icon from an
        /// earlier hit; at most one is then shown.
        /// </summary>
        private void LoadAffinityIcon(IDamageInfo damage)
        {
            _affinityIconElectrical.SetActive(false);
            _affinityIconThermal.SetActive(false);
            _affinityIconPhysical.SetActive(false);
            if (damage == null)
            {
                return;
            }

            // Only a favourable hit, with favourability above 1, gets an icon, and it shows the
            // attacker's affinity read from the source robot. Affinities outside the three cases
            // show nothing.
            if (damage.AffinityFavorability > 1.0)
            {
                switch ((RobotAffinity)damage.Source.Robot.AffinityId)
                {
                    case RobotAffinity.Physical:
                        _affinityIconPhysical.SetActive(true);
                        break;
                    case RobotAffinity.Thermal:
                        _affinityIconThermal.SetActive(true);
                        break;
                    case RobotAffinity.Electrical:
                        _affinityIconElectrical.SetActive(true);
                        break;
                }
            }
        }

        protected override string ChooseAnimation()
        {
            return _animation;
        }

        private Color GetDamageColor(IDamageInfo damage)
        {
            if (damage == null)
                return _defaultNormalColor;

            var team = damage.Source.TeamID;

            // The order sets priority: absorbed, blocked or unfavourable hits take the absorbed
            // colour even when critical, then critical hits, then normal ones.
            if (damage.IsAbsorbed() || damage.IsBlocked() || damage.AffinityFavorability < 1)
            {
                // The team id indexes the per-team arrays. A negative id, a null array or an array
                // too short for the team falls back to the default colour; for example, team 2
                // with two entries uses the default.
                if (_teamAbsorbedColors != null && team >= 0 && _teamAbsorbedColors.Length > team)
                    return _teamAbsorbedColors[team];
                return _defaultAbsorbedColor;
            }

            if (damage.IsCritical())
            {
                if (_teamCriticalColors != null && team >= 0 && _teamCriticalColors.Length > team)
                    return _teamCriticalColors[team];
                return _defaultCriticalColor;
            }

            if (_teamNormalColors != null && team >= 0 && _teamNormalColors.Length > team)
                return _teamNormalColors[team];
            return _defaultNormalColor;
        }
    }
}
