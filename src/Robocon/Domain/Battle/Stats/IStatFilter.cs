/*
 * Maps one struct stat value to another.
 */
namespace BridaFen.Robocon.Domain.Battle.Stats
{
    public interface IStatFilter<T> where T : struct
    {
        T Filter(T stat);
    }
}
