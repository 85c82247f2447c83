// ------------------------------------------------
// A rough script for synchronizing multiple viewports
// (cameras in this case) across multiple scenes.
// Works like a singleton GameObject that has this
// script attached and stays loaded on every scene.
// ------------------------------------------------

using UnityEngine;

public class ViewportSync : MonoBehaviour
{
    void OnLevelWasLoaded(int level)
    {
        // finds the child camera that's on the Viewport GameObject in the current scene
        Camera sceneCamera = GetComponentInChildren<Camera>();
        // GetComponentInChildren also checks this GameObject itself.
        if (sceneCamera == null)
            return; // early out if there is no camera

        // finds all the cameras available in the current scene
        foreach (Camera c in Camera.allCameras)
        {
            // we need to check if we're dealing with the UI camera in this scene
            // otherwise we don't need to synchronize anything
            if (c.gameObject.GetComponent<UICamera>() == null)
                continue; // not the correct camera, get the next one

            // Our own camera may also carry a UICamera, so it is skipped and the search continues
            // rather than copying its rect onto itself.
            if (sceneCamera != c)
            {
                // the UI camera is not our own camera, so synchronize the PixelRects
                sceneCamera.pixelRect = c.pixelRect;
                // Only the first other UI camera's rect is copied; later ones are ignored.
                break; // stop going through all those cameras, we don't need to do anything else
            }
        }
    }
}
