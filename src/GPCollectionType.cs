/*
 * Two collection scopes: GLOBAL is 0 and FRIENDS is 1.
 */
using UnityEngine;

public enum GPCollectionType : int
{
    GLOBAL = 0,
    FRIENDS = 1
}
