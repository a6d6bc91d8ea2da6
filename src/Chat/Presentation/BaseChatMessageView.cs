/*
 * Two abstract base views for chat messages, one plain and one generic over the UI component type,
 * tighten the inherited model check. Each CheckModel runs the base check first and returns its
 * rejection unchanged. It then rejects a model whose ChatMessage is null and logs a warning.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Chat.Presentation
{
    public abstract class BaseChatMessageView : SingleEventView<App.ChatMessageModel>
    {
        protected BaseChatMessageView() : base()
        {
        }

        protected override bool CheckModel(App.ChatMessageModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }

            // This is reached only after the inherited check has passed, so the warning is logged
            // only for models that got this far.
            if (model.ChatMessage == null)
            {
                Debug.LogWarning("ChatMessage Model is null");
                return false;
            }

            return true;
        }
    }

    public abstract class BaseChatMessageView<V> : SingleEventView<V, App.ChatMessageModel>
        where V : UnityEngine.EventSystems.UIBehaviour
    {
        protected BaseChatMessageView() : base()
        {
        }

        protected override bool CheckModel(App.ChatMessageModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }

            if (model.ChatMessage == null)
            {
                Debug.LogWarning("ChatMessage Model is null");
                return false;
            }

            return true;
        }
    }
}
