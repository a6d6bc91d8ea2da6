/*
 * Derives an animation state's super state by masking its value with 0xFF0000.
 */
namespace BridaFen.Robocon.Domain.Battle
{
	public static class AnimationStateType_Extension
	{
		public static AnimationSuperStateType GetSuperState(this AnimationStateType self){
			return (AnimationSuperStateType)((int)self & 0xFF0000);
		}
	}
}
