/*
 * Contract that creates a concurrency context for a given name.
 */
namespace BridaFen.Concurrency
{
    public interface IConcurrencyContextFactory
    {
        IConcurrencyContext Create(string name);
    }
}
