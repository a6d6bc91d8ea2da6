namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// A pilot as it sits in a deck or battle: a copy of the gamer's pilot, whose skills it
    /// shares.
    /// </summary>
    public class CompletePilot : GamerPilot
    {
        public CompletePilot(GamerPilot pilot)
        {
            pilot.Clone(this);
        }

        /// <summary>
        /// True when the pilot id names no pilot in master data, so nothing about it can be shown.
        /// </summary>
        public bool IsUnknown
        {
            get { return MasterPilot == null; }
        }
    }
}
