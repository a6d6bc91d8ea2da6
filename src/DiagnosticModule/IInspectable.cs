namespace BridaFen.DiagnosticModule
{
    /// <summary>
    /// Marks an object whose state a diagnostic inspector may show. It has no members.
    /// </summary>
    public interface IInspectable
    {
    }
}
