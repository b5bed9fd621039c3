/*
 * Time spans valued TODAY 0, WEEK 1, ALL_TIME 2, despite the reversed declaration.
 */
using UnityEngine;

public enum GPBoardTimeSpan
{
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}
