using BridaFen.MVP.Popups.Base;

namespace BridaFen.MVP.Popups.Messages
{
    public class RequestPair
    {
        public IPopupRequestModel Request;
        public PopupResponseModel Response;

        /// <summary>
        /// The controller the response was given; null until the popup is instantiated.
        /// </summary>
        public IPopupController Controller { get { return Response == null ? null : Response.Controller; } }
    }
}
