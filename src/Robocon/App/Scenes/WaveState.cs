namespace BridaFen.Robocon.App.Services
{
	/// <summary>
	/// Where the battle scene is in its current wave: None before a wave begins, Started while it
	/// is fought and Finished once it ends.
	/// </summary>
	public enum WaveState
	{
		None,
		Started,
		Finished
	}
}
