/*
 * Moves a transform to one of nine screen anchors, optionally inset by a pixel offset, by
 * converting that screen point to world space through a camera. Every public overload, for
 * GameObject and Transform targets, forwards to DoScreenPlacement. Overloads without a camera use
 * Camera.main, and those without an offset use zero. Depth is kept by converting at the target's
 * current z distance from the camera.
 */
using UnityEngine;

	public static class ScreenPlacementExtension
	{
        public static void ScreenPlacement(this GameObject target, ScreenPosition position)
        {
            DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
        }

        public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
        {
            DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
        }

        public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
        {
            DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
        }

        public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
        {
            DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
        }

        public static void ScreenPlacement(this Transform target, ScreenPosition position)
        {
            DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
        }


        public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
        {
            DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
        }
        

        public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
        {
            DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
        }
        

        public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
        {
            DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
        }
        


        /*
         * SCREEN PLACEMENT - private methods
         */

        /// <summary>Move an object to a position on screen corresponding to a simple grid (upper left,
        /// middle, bottom right, etc.), with an optional pixel offset</summary>
        /// <param name="target">Object to move</param>
        /// <param name="position">Position on screen to move to</param>
        /// <param name="pixelsFromEdge">Optional offset from position on screen</param>
        /// <param name="renderingCamera">The camera where the calculations will be based from</param>
        private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
        {
            // Stays zero when position has no matching case, which moves the target to the world
            // origin.
            Vector3 targetPos = Vector3.zero;

            //distance from the camera to the plane at which the objects will be written at
            float zDist = -renderingCamera.transform.position.z + target.position.z;

            // With the camera at z -10 and the target at z 2, zDist is 12; for an unrotated camera
            // this keeps the target at z 2.
            switch (position)
            {
                // The upper row subtracts the y offset from Screen.height, so a positive offset
                // moves down from the top: a height of 800 and an offset of 20 give 780.
                case ScreenPosition.UpperLeft:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDist));
                    break;
                // Screen.width/2 is integer division, so a width of 1081 gives 540; the middle
                // column adds the x offset, so a positive offset moves right.
                case ScreenPosition.UpperMiddle:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDist));
                    break;
                // The right column subtracts the x offset, so a positive offset moves inward from
                // the right edge.
                case ScreenPosition.UpperRight:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDist));
                    break;

                // The middle row subtracts y from the half height, so a positive offset moves
                // below center.
                case ScreenPosition.Left:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, zDist));
                    break;
                case ScreenPosition.Middle:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, zDist));
                    break;
                case ScreenPosition.Right:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(Screen.width - pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, zDist));
                    break;

                // The lower row adds the y offset, so a positive offset moves up from the bottom
                // edge.
                case ScreenPosition.LowerLeft:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zDist));
                    break;
                case ScreenPosition.LowerMiddle:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(Screen.width/2 + pixelsFromEdge.x, pixelsFromEdge.y, zDist));
                    break;
                case ScreenPosition.LowerRight:
                    targetPos = renderingCamera.ScreenToWorldPoint(
                        new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, zDist));
                    break;
            }

            // Sets the world position, including the z produced by the conversion.
            target.transform.position = targetPos;
        }
	}
