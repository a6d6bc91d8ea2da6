using BridaFen.Robocon.Domain.Battle.Stats;

namespace BridaFen.Robocon.Domain.Battle.Characters
{
    /// <summary>
    /// Adds a fixed amount to a float stat; a negative amount takes it away.
    /// </summary>
    public class AddFloatStatFilter : IStatFilter<float>
    {
        public AddFloatStatFilter(float value)
        {
            Value = value;
        }

        public float Value { get; private set; }

        public float Filter(float stat)
        {
            return stat + Value;
        }

        public override string ToString()
        {
            return string.Format("{0:+0.###;-0.###}", Value);
        }
    }
}
