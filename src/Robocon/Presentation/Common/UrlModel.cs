using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one link for the URL popup.
    /// </summary>
    public class UrlModel : MonoEventModel<UrlModel>
    {
        private string _url;

        public override bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(_url);
            }
        }

        public string Url
        {
            get
            {
                return _url;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(string url)
        {
            _url = url;
            RaiseEvent(this);
        }
    }
}
