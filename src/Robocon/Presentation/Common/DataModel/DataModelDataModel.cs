/*
 * Plain data holder that pairs an integer version number with a download URL string.
 */
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common.DataModel
{
    public class DataModelDataModel
    {
        public int versionNumber;
        public string downloadURL;
    }
}
