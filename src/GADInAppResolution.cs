/// <summary>
/// Four resolution outcomes; RESOLUTION_SUCCESS is 0 and so the default value.
/// </summary>
public enum GADInAppResolution 
{
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED
}
