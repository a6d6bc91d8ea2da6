/*
 * Object with a lowercase enabled flag and a Tick method that takes a float deltaTime.
 */
namespace BridaFen.TimeModule
{

    public interface ITickable
    {

        bool enabled { get; set; }

        void Tick(float deltaTime);
    }
}
