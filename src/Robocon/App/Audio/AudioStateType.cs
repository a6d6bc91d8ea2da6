namespace BridaFen.Robocon.App.Audio
{
	/// <summary>
	/// The audio states that AudioManager stacks; each maps to mixer snapshots through its
	/// AudioState entries. Frontend is the default, the state left when the stack empties.
	/// </summary>
	public enum AudioStateType
	{
		Frontend,
		FrontendCampain,
		BattleWave,
		BattleBoss
	}
}
