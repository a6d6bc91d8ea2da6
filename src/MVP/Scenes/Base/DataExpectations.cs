namespace BridaFen.MVP.Scenes.Base
{
    /// <summary>
    /// Whether a controller wants the request's data.
    /// </summary>
    public enum DataExpectations
    {
        None,
        Optional,
        Mandatory
    }
}
