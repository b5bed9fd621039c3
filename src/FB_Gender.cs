/*
 * Two gender values starting at 1, so the default 0 names neither.
 */
using UnityEngine;


public enum FB_Gender {
	Male = 1,
	Female = 2

}
