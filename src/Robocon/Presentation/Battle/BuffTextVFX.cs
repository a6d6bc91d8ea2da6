/*
 * Turns a stat change model into floating buff text. SetupPrimitive picks a colour, an animation
 * name, an up or down icon and a number, taking each from the matching StatConfig or from the
 * defaults. ChooseAnimation later hands back the stored name, so SetupPrimitive has to run before
 * it.
 */
using System;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.Stats;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class BuffTextVFX : AnimationTextVFX
    {
        [SerializeField] private Color _defaultPositiveColor = Color.green;
        [SerializeField] private Color _defaultNegativeColor = Color.red;
        [SerializeField] public Text _description;
        [SerializeField] public TMPro.TextMeshProUGUI TMP_description;
        [SerializeField] private StatConfig[] _statConfigs;
        [SerializeField] private string _defaultPositiveAnimation;
        [SerializeField] private string _defaultNegativeAnimation;
        [SerializeField] private Image _postiveImage;
        [SerializeField] private Image _negativeImage;

        private string _animation;

        /// <summary>
        /// Per-stat settings are looked up by stat. When no entry matches, the serialized defaults
        /// and the stat's enum name are used instead.
        /// </summary>
        [Serializable]
        private class StatConfig
        {
            public string text;
            public StatType stat;
            public string positiveAnimation;
            public string negativeAnimation;
            [FormerlySerializedAs("isPercent")] public bool isMultiplier;
            public bool isInteger;
            public Color positiveColor = Color.green;
            public Color negativeColor = Color.red;
        }

        protected override void SetupPrimitive()
        {
            var change = (StatChange)Model;

            // FirstOrDefault takes the first entry for the stat, so any later duplicates are
            // ignored, and it gives null when none matches.
            var statConfig = _statConfigs.FirstOrDefault(c => c.stat == change.stat);
            var delta = change.current - change.previous;
            // Example: previous 200 and current 250 give delta 50 and percent 0.25.
            var percent = delta / change.previous;

            // Only a rise counts as positive; a zero change takes the negative branch.
            if (percent > 0.0f) // Positive Buff
            {
                color = statConfig != null ? statConfig.positiveColor : _defaultPositiveColor;
                _animation = statConfig != null && !string.IsNullOrEmpty(statConfig.positiveAnimation)
                    ? statConfig.positiveAnimation
                    : _defaultPositiveAnimation;
                _postiveImage.enabled = true;
                _negativeImage.enabled = false;
            }
            else // Negative Buff
            {
                color = statConfig != null ? statConfig.negativeColor : _defaultNegativeColor;
                _animation = statConfig != null && !string.IsNullOrEmpty(statConfig.negativeAnimation)
                    ? statConfig.negativeAnimation
                    : _defaultNegativeAnimation;
                _postiveImage.enabled = false;
                _negativeImage.enabled = true;
            }

            // Multiplier stats show the relative change, integer stats the truncated whole delta,
            // and any other stat the raw delta formatted as a percentage. With the example above
            // these read 25 percent, 50 and 5000 percent. The sign is dropped, and direction is
            // carried by the icon and colour.
            if (statConfig != null && statConfig.isMultiplier)
                text = string.Format("{0:P0}", Mathf.Abs(percent));
            else if (statConfig != null && statConfig.isInteger)
                text = string.Format("{0}", (int) Mathf.Abs(delta));
            else
                text = string.Format("{0:P0}", Mathf.Abs(delta));

            // Both label kinds are optional, and each one present gets the same text.
            if (_description != null)
                _description.text = statConfig != null ? statConfig.text : change.stat.ToString();

            if (TMP_description != null)
                TMP_description.text = statConfig != null ? statConfig.text : change.stat.ToString();
        }

        protected override string ChooseAnimation()
        {
            return _animation;
        }
    }
}
