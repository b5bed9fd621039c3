/*
 * Request types start at 1, leaving the default 0 without a named member.
 */
using UnityEngine;

public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH = 2,
}
