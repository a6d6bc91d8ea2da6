namespace BridaFen.Robocon.App.SceneController
{
	/// <summary>
	/// The panel the arena scene opens on: DEFAULT lets the scene choose from the event state,
	/// OPPONENT opens the opponent list.
	/// </summary>
	public enum ArenaModeSceneState
	{
		DEFAULT,
		OPPONENT
	}
}
