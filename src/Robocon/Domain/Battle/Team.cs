using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.ATB.AI;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// One side of a battle. Its participants sit in slots: a slot may be empty, and a participant's
    /// Slot is its index in ParticipantSlots.
    /// </summary>
    public class Team
    {
        public readonly int teamID;

        private readonly IBattleParticipant[] _slots;
        private bool _useAuto;

        /// <summary>
        /// The participants are taken in slot order; null entries leave their slot empty. A
        /// participant that has no slot yet, such as a wave enemy, gets the index it is given at.
        /// </summary>
        public Team(int teamId, IEnumerable<IBattleParticipant> participants)
        {
            teamID = teamId;
            var given = participants.ToArray();
            for (int i = 0; i < given.Length; i++)
            {
                var robot = given[i] as RobotParticipant;
                if (robot != null && robot.Slot < 0)
                    robot.AssignSlot(i);
            }

            int length = given.Where(p => p != null).Select(p => p.Slot + 1).DefaultIfEmpty(0).Max();
            _slots = new IBattleParticipant[Math.Max(length, given.Length)];
            foreach (var participant in given)
            {
                if (participant == null)
                    continue;
                if (participant.TeamID != teamId)
                    throw new ArgumentException(string.Format("Participant {0} is not of team {1}", participant, teamId));
                if (_slots[participant.Slot] != null)
                    throw new ArgumentException(string.Format("Slot {0} of team {1} is taken twice", participant.Slot, teamId));
                _slots[participant.Slot] = participant;
            }
        }

        /// <summary>
        /// Raised with the new value when auto play is switched.
        /// </summary>
        public event Action<bool> UseAutoChanged;

        /// <summary>
        /// The battle the team fights in as the player team; null for the other teams.
        /// </summary>
        public Battle Battle { get; internal set; }

        /// <summary>
        /// One entry per slot; empty slots are null.
        /// </summary>
        public IBattleParticipant[] ParticipantSlots { get { return _slots; } }

        public IEnumerable<IBattleParticipant> Participants { get { return _slots.Where(p => p != null); } }

        /// <summary>
        /// The participants that are not dead; a dying one still counts until its death is final.
        /// </summary>
        public IEnumerable<IBattleParticipant> LivingParticipants { get { return Participants.Where(p => !p.IsDead); } }

        /// <summary>
        /// The participant in the slot, or null for an empty or unknown slot.
        /// </summary>
        public IBattleParticipant this[int slot]
        {
            get { return slot >= 0 && slot < _slots.Length ? _slots[slot] : null; }
        }

        /// <summary>
        /// Whether the AI plays the team's turns: switching it switches the AI component of every
        /// participant that has one.
        /// </summary>
        public bool UseAuto
        {
            get { return _useAuto; }
            set
            {
                if (_useAuto == value)
                    return;
                _useAuto = value;
                foreach (var participant in Participants)
                {
                    var ai = participant.GetComponent<IATBAIComponent>();
                    if (ai != null)
                        ai.IsOn = value;
                }
                if (UseAutoChanged != null)
                    UseAutoChanged(_useAuto);
            }
        }

        /// <summary>
        /// Starts every living participant.
        /// </summary>
        public void StartExecution()
        {
            foreach (var participant in LivingParticipants.ToArray())
                participant.StartExecution();
        }

        /// <summary>
        /// Stops every participant, the dead included.
        /// </summary>
        public void StopExecution()
        {
            foreach (var participant in Participants.ToArray())
                participant.StopExecution();
        }

        public override string ToString()
        {
            return string.Format("Team {0}", teamID);
        }
    }
}
