/// <summary>
/// Nine robot states: attacks, damage reactions, dodges, stun, special attack.
/// </summary>
public enum CharacterDebugLevelRobotStates
{
	AttackShort,
	AttackMid,
	AttackLong,
	Damaged,
	KnockBack,
	DodgeLeft,
	DodgeRight,
	Stunned,
	SpecialAttack
}
