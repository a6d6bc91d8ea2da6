/*
 * Stores rating-prompt state as 0/1 integers in PlayerPrefs: one key per stage that has prompted,
 * one key for a queued gacha prompt, and a master key that turns all prompting off. When the
 * master key is set, HasPromptShown reports true and IsGachaPromptQueued reports false, so neither
 * trigger shows a popup.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.RatingPrompt
{
    public class RatingPromptTracker : MonoBehaviour
    {
        private const string MASTER_KEY = "RATING_PROMPT_MASTER_KEY";
        
        public bool HasPromptShown(int stageId)
        {
            if (ReturnValue(MASTER_KEY))
            {
                return true;
            }
            var key = GenerateKey(stageId);
            return ReturnValue(key);
        }

        public bool IsGachaPromptQueued
        {
            get
            {
                if (ReturnValue(MASTER_KEY))
                {
                    return false;
                }
                
                var key = GenerateGachaKey();
                return ReturnValue(key);
            }
        }

        public void EnqueueGachaPromnt(bool value)
        {
            var key = GenerateGachaKey();
            SetValue(key, value);
        }

        public void DontShowAgain(int stageId)
        {
            var key = GenerateKey(stageId);
            SetValue(key, true);
        }

        /// <summary>
        /// Unlike DisableRating, this setter can also write false and turn prompting back on.
        /// </summary>
        public bool isRatingDisabled
        {
            get { return ReturnValue(MASTER_KEY); }
            set { SetValue(MASTER_KEY, value);}
        }

        public void DisableRating()
        {
            SetValue(MASTER_KEY, true);
        }

        #region Private
        /// <summary>
        /// Reading a key first writes 0 to PlayerPrefs if the key is absent, so even a query
        /// creates the key.
        /// </summary>
        private void EnsureKey(string key)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 0);
            }
        }

        private bool ReturnValue(string key)
        {
            EnsureKey(key);
            // Any stored value above zero reads as true; SetValue only ever writes 0 or 1.
            return PlayerPrefs.GetInt(key) > 0;
        }

        private void SetValue(string key, bool value)
        {
            EnsureKey(key);
            PlayerPrefs.SetInt(key, value == false ? 0 : 1);
        }
 
        /// <summary>
        /// For stage 12 this gives "RATING_PROMPT:12".
        /// </summary>
        private string GenerateKey(int stageId)
        {
            return string.Format("RATING_PROMPT:{0}", stageId);
        }
        
        private string GenerateGachaKey()
        {
            return "GACHA_RATING_PROMPT";
        }
        #endregion
    }
}
