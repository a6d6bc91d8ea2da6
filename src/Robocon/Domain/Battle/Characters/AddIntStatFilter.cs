using BridaFen.Robocon.Domain.Battle.Stats;

namespace BridaFen.Robocon.Domain.Battle.Characters
{
    /// <summary>
    /// Adds a fixed amount to an int stat; a negative amount takes it away.
    /// </summary>
    public class AddIntStatFilter : IStatFilter<int>
    {
        public AddIntStatFilter(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }

        public int Filter(int stat)
        {
            return stat + Value;
        }

        public override string ToString()
        {
            return string.Format("{0:+0;-0}", Value);
        }
    }
}
