/*
 * Shows a single network spinner popup and closes it later. ShowSpinner pushes the popup through
 * the popup system only when none is tracked in currentSpinner. HideSpinner starts a coroutine
 * that waits for the popup to report isFinish, then closes its controller and clears the field so
 * the next ShowSpinner pushes a fresh popup.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// Network状態をユーザーへ伝えるためのスピナーを表示するサービス
    /// </summary>
    class NetworkSpinnerService : Singleton<NetworkSpinnerService>
    {
        /// <summary>
        /// A null value means no spinner is tracked, which keeps repeated ShowSpinner calls from
        /// stacking popups.
        /// </summary>
        PopupResponseModel currentSpinner;
        public NetworkSpinnerService()
        {
        }
        public void ShowSpinner()
        {
            if (currentSpinner == null)
            {
                currentSpinner = SingletonUnit<MVP.Popups.PopupSystemController>.instance.Push(
                    new PopupRequestModel("Popups/NetworkSpinnerPopup", BlockerType.None));
            }
        }
        /// <summary>
        /// 通信通知スピナーを削除
        /// </summary>
        public void HideSpinner()
        {
            if (currentSpinner != null)
            {
                StartCoroutine(HideSpinnerCarefully());
            }
        }
        System.Collections.IEnumerator HideSpinnerCarefully()
        {
            // Yields one frame at a time until isFinish is true or the field has been cleared, so
            // Close runs only after that point.
            while (currentSpinner != null && !currentSpinner.isFinish)
            {
                yield return 0;
            }
            if(currentSpinner != null && currentSpinner.Controller != null)
            {
                currentSpinner.Controller.Close();
            }
            // If ShowSpinner is called while this coroutine waits, it pushes nothing because the
            // field is still set, and that same popup is then closed here.
            currentSpinner = null;
        }
    }
}
