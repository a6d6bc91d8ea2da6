namespace BridaFen.Robocon.App.Services
{
	/// <summary>
	/// Where BattleService is in a battle: None while it loads, Started while it runs and Finished
	/// once the end callback has returned.
	/// </summary>
	public enum BattleState
	{
		None,
		Started,
		Finished
	}
}
