/*
 * Stage states; Complete is 0, so a default StageStatus reads as Complete.
 */
namespace BridaFen.Robocon.Domain.Model
{

	public enum StageStatus
	{
		Complete,
		Current,
		Locked
	}
}
