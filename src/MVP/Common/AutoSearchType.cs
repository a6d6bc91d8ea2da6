namespace BridaFen.MVP.Common
{
    /// <summary>
    /// Where a model is searched for: the whole scene, this object and its children, this object
    /// then its children then its parents, or this object and its parents.
    /// </summary>
    public enum AutoSearchType
    {
        All,
        Bottom,
        BottomUp,
        Up
    }
}
