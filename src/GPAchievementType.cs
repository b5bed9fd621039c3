/*
 * Two achievement types: standard as 0 and incremental as 1.
 */
using UnityEngine;

public enum GPAchievementType : int
{
    TYPE_STANDARD = 0,
    TYPE_INCREMENTAL = 1
}
