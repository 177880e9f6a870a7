/*
 * Moves a transform to one of nine screen anchor points, offset inward by pixelsFromEdge, while
 * keeping its current depth from the camera. The eight public overloads only fill in defaults
 * (zero offset, Camera.main) for GameObject or Transform targets and pass everything to
 * DoScreenPlacement.
 */
using UnityEngine;

public static class ScreenPlacementExtension{
    public static void ScreenPlacement(this GameObject target, ScreenPosition position){
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera){
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge){
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position){
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera){
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge){
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }
    
    //core function
    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
        Vector3 pos = Vector3.zero;
        // ScreenToWorldPoint takes distance from the camera as its z. A camera at z -10 and a
        // target at z 0 give 10, so a camera facing +z returns z 0 and the target keeps its depth.
        float zPos = -renderingCamera.transform.position.z + target.position.z;
        
        // x is measured inward from the left or right edge. y is subtracted from the top and the
        // vertical middle but measured up from the bottom, so in the lower row positive y moves
        // upward. Example: UpperRight with (20,30) on a 1080×1920 screen gives screen point (1060,
        // 1890).
        switch(position){
            case ScreenPosition.UpperLeft:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.UpperMiddle:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2) + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.UpperRight:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.Left:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, (Screen.height/2) - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.Middle:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2) + pixelsFromEdge.x, (Screen.height/2) - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.Right:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, (Screen.height/2) - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.LowerLeft:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.LowerMiddle:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2) + pixelsFromEdge.x, pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.LowerRight:
                pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, zPos));
                break;
            // An unlisted value leaves pos at zero, so the target moves to the world origin.
            default:
                break;
        }
        
        target.transform.position = pos;
        
    }
}
