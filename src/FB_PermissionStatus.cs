/*
 * Permission outcomes; Granted is 0, so it is the enum's default value.
 */
using UnityEngine;


	
	public enum FB_PermissionStatus {
		Granted,
		Declined
	}
