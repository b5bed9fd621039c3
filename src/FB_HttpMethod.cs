/*
 * Three HTTP verbs with implicit values GET 0, POST 1, DELETE 2.
 */
using UnityEngine;

public enum FB_HttpMethod {
	GET,
	POST,
	DELETE
}
