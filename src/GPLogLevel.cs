/*
 * Four log levels, implicitly 0 to 3 from VERBOSE up to ERROR.
 */
using UnityEngine;

public enum GPLogLevel {

	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
