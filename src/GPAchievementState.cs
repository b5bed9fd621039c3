/*
 * Achievement states where UNLOCKED is 0, REVEALED 1 and HIDDEN 2.
 */
using UnityEngine;

public enum GPAchievementState : int 
{
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
    STATE_HIDDEN = 2
}
