/*
 * Android activity result codes, with RESULT_OK as -1 and RESULT_CANCELED 0.
 */
using UnityEngine;

public enum AdroidActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
