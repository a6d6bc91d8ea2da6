/// <summary>
/// Two web view orientations: Portrait, numbered 0, and LandScape, numbered 1.
/// </summary>
public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}
