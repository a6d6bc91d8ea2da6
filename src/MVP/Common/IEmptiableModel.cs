namespace BridaFen.MVP.Common
{
    /// <summary>
    /// A model that can hold no data yet; views treat an empty model as not ready to draw.
    /// </summary>
    public interface IEmptiableModel
    {
        bool IsEmpty
        {
            get;
        }
    }
}
