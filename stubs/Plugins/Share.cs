// Stand-in for the system share sheet plug-in: prints what would be shared.
using UnityEngine;

public static class SPShareUtility {
	public static void ShareMedia(string caption, string message, Texture2D picture) {
		Debug.Log($"Share: {caption} | {message} | picture {picture.width}x{picture.height}");
	}
}
