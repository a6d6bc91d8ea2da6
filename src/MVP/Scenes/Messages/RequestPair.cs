/*
 * Pairs a scene request with its response and compares pairs by the content of their requests.
 */
namespace BridaFen.MVP.Scenes.Messages
{
    public class RequestPair
    {
        public ISceneRequestModel Request;
        public SceneResponseModel Response;

        /// <summary>
        /// Two pairs match when both requests exist and agree on scene name, on whether they carry
        /// data, and on request type; the data itself and the responses are not compared.
        /// </summary>
        public static bool Equals(RequestPair pairA, RequestPair pairB)
        {
            // A missing request on either side gives false, even when both are missing.
            if (pairA.Request == null)
            {
                return false;
            }
            if (pairB.Request == null)
            {
                return false;
            }

            ISceneRequestModel requestA = pairA.Request;
            ISceneRequestModel requestB = pairB.Request;

            if (requestA.SceneName != requestB.SceneName)
            {
                return false;
            }
            if (requestA.ContainsData != requestB.ContainsData)
            {
                return false;
            }
            if (requestA.RequestType != requestB.RequestType)
            {
                return false;
            }

            // Currently, not compare other field

            return true;
        }
    }
}
