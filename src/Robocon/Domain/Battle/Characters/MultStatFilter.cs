using BridaFen.Robocon.Domain.Battle.Stats;

namespace BridaFen.Robocon.Domain.Battle.Characters
{
    /// <summary>
    /// Multiplies a float stat: 1.2 raises it by a fifth, 0.7 lowers it by 30%.
    /// </summary>
    public class MultStatFilter : IStatFilter<float>
    {
        public MultStatFilter(float value)
        {
            Value = value;
        }

        public float Value { get; private set; }

        public float Filter(float stat)
        {
            return stat * Value;
        }

        public override string ToString()
        {
            return string.Format("x{0:0.###}", Value);
        }
    }
}
