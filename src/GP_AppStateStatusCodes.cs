using UnityEngine;

/// <summary>
/// The codes have gaps: 8 to 13 and 16 to 1999 have no member. Casting such a code still works, but
/// ToString() then returns the bare number. Codes 2000 to 2003 cover write and key errors.
/// </summary>
public enum GP_AppStateStatusCodes : int {
		// Success codes
		STATUS_OK = 0,

		/// <summary>
		/// A general failure that has no more specific code below.
		/// </summary>
		STATUS_INTERNAL_ERROR = 1,
		// Reconnect required 
		STATUS_CLIENT_RECONNECT_REQUIRED = 2,
		// Network error while loading data, but stale data could be distributed 
		STATUS_NETWORK_ERROR_STALE_DATA = 3,
		// Network error while loading data from a place that is clear in cache, no data be distributed 
		STATUS_NETWORK_ERROR_NO_DATA = 4,
		// Network error when perform the specified action, but the action could be install later when network is connected again. 
		STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
		// Network error when perform the specified action, and the action is failed to perform. 
		STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,

		// Error category reserved for developer specified error, the operation is finished successfully 
		STATUS_DEVELOPER_ERROR = 7,

 
		// Operation was interrupted 
		STATUS_INTERRUPTED = 14,
		// Time out when preform the specified operation 
		STATUS_TIMEOUT = 15,



		// The specified version is not the current version in app state service, caller should check that data is out of date or not. 
		STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
		// Write size is exceeding current limit that app state service support. 
		STATUS_WRITE_SIZE_EXCEEDED = 2001,
		// Specified key doesn't exist for the given game 
		STATUS_STATE_KEY_NOT_FOUND = 2002,
		//  Max key count exceeding 
		STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003,

	}
