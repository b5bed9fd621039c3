/*
 * Four request action kinds, with Undefined last at value 3, not 0.
 */
using UnityEngine;


	
	public enum FB_RequestActionType {
		Send,
		AskFor,
		Turn,
		Undefined
	}
