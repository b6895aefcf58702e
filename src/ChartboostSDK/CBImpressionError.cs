/*
 * Ad impression error codes; members count up from 0, jumping from 6 to 8.
 */
namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		Internal = 0,
		InternetUnavailable,
		TooManyConnections,
		WrongOrientation,
		FirstSessionInterstitialsDisabled,
		NetworkFailure,
		NoAdFound,
		ImpressionAlreadyVisible = 8,
		NoHostActivity,
		UserCancellation
	};	
}
