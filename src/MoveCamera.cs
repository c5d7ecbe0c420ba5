/*
 * Drives the orthographic camera through a transmit launch and keeps the player in view
 * vertically. While the mode is Xmit it follows the drone given to SetXmitDrone, nudging the
 * camera when the drone nears a viewport edge. Once the drone reports it has reached its point,
 * the camera zooms out and pans left. ClearXmitDrone raises reset flags; the next Xmit frames
 * restore the zoom, shift camera, player and world back by the camera's x offset, and roll the
 * world left until the player nears the left edge. Then the mode goes back to Normal.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    private Camera cam;
    private Vector3 defaultPos;

    public GameObject player;
    public GameObject world;
    private GameObject xmitDrone = null;
    private GameMode gameMode;
    /// <summary>
    /// Both zoom values are orthographic sizes. The 10.9 snap threshold in ResetCamera is tied to
    /// the default of 10.
    /// </summary>
    private float defaultCameraZoom = 10.0f;
    private float maxCameraZoom = 20.0f;
    /// <summary>
    /// resetNeeded picks ResetCamera over following while in Xmit. Each of the next three flags
    /// marks one reset step still to finish.
    /// </summary>
    private bool resetNeeded = false;
    private bool cameraSizeNeedsReset = false;
    private bool cameraWorldPlayerPosNeedsReset = false;
    private bool playerWorldNeedMovedToLaunchAgain = false;
    /// <summary>
    /// Limits the cooldown sound to one play per reset cycle.
    /// </summary>
    private bool audioPlayedForCooldown = false;

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponent<Camera>();
        defaultPos = cam.transform.position;
        gameMode = GameMode.instance;
    }

    // Update is called once per frame
    void Update()
    {
        switch (gameMode.mode)
        {
            case GameMode.GMode.Normal:
                break;
            case GameMode.GMode.Xmit:
                // ClearXmitDrone nulls the drone and sets resetNeeded together, so this check is
                // what keeps FollowXmit and XmitZoomOut from reading the cleared drone.
                if(resetNeeded)
                {
                    ResetCamera();
                }
                else
                {
                    FollowXmit();
                    XmitZoomOut();
                }
                break;
            case GameMode.GMode.Dead:
                break;
            case GameMode.GMode.Pause:
                break;
            default:
                break;
        }

    }

    private void ResetCameraPosition()
    {
        cam.transform.position = defaultPos;
    }

    public void PlayerMovingYAxis(Vector3 playerPos, float scrollSpeed)
    {
        Vector3 cameraViewPort = cam.WorldToViewportPoint(playerPos);
        // Viewport y runs from 0 at the bottom to 1 at the top. A player in the top or bottom 10%
        // scrolls the camera at scrollSpeed per second, which is 5 units/s when Movement passes
        // its verticalSpeed.
        if (cameraViewPort.y > 0.9f)
        {
            Vector3 pos = cam.transform.position;
            pos.y += scrollSpeed * Time.deltaTime;
            cam.transform.position = pos;
        }

        if (cameraViewPort.y < 0.1f)
        {
            Vector3 pos = cam.transform.position;
            pos.y += (-scrollSpeed) * Time.deltaTime;
            cam.transform.position = pos;
        }
    }

    public void SetXmitDrone(GameObject drone)
    {
        // Must be called before the mode becomes Xmit, because FollowXmit reads the drone on the
        // first Xmit frame.
        xmitDrone = drone;
    }

    public void ClearXmitDrone()
    {
        xmitDrone = null;
        // Raises every reset flag at once. ResetCamera clears them one by one and returns the mode
        // to Normal once none remain.
        resetNeeded = true;
        cameraSizeNeedsReset = true;
        cameraWorldPlayerPosNeedsReset = true;
        playerWorldNeedMovedToLaunchAgain = true;
    }

    private void XmitZoomOut()
    {
        // Runs only after the drone reports it has reached its point. The size eases toward 20 by
        // a fraction of 2 times deltaTime, for example from 10 to 10.32 in a 0.016 s frame.
        if(xmitDrone.GetComponent<XmitDrone>().GetReachedPoint() == true)
        {
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, maxCameraZoom, 2.0f * Time.deltaTime);
            // Pans left at 5 units/s until the drone sits 90% or more of the way across the view.
            if (cam.WorldToViewportPoint(xmitDrone.transform.position).x < 0.9f)
            {
                Vector3 pos = cam.transform.position;
                float scrollSpeed = 5.0f;
                pos.x -= scrollSpeed * Time.deltaTime;
                cam.transform.position = pos;
            }
        }
    }

    private void FollowXmit()
    {
        if(xmitDrone.GetComponent<XmitDrone>().GetReachedPoint() == false)
        {
            // Uses the same 10% and 90% viewport margins as PlayerMovingYAxis on both axes, moving
            // at the drone's own speed so the camera keeps pace with it.
            Vector3 cameraViewPort = cam.WorldToViewportPoint(xmitDrone.transform.position);
            if (cameraViewPort.y > 0.9f)
            {
                Vector3 pos = cam.transform.position;
                pos.y += xmitDrone.GetComponent<XmitDrone>().GetSpeed() * Time.deltaTime;
                cam.transform.position = pos;
            }

            if (cameraViewPort.y < 0.1f)
            {
                Vector3 pos = cam.transform.position;
                pos.y += (-xmitDrone.GetComponent<XmitDrone>().GetSpeed()) * Time.deltaTime;
                cam.transform.position = pos;
            }

            if(cameraViewPort.x > 0.9f)
            {
                Vector3 pos = cam.transform.position;
                pos.x += xmitDrone.GetComponent<XmitDrone>().GetSpeed() * Time.deltaTime;
                cam.transform.position = pos;
            }

            if(cameraViewPort.x < 0.1f)
            {
                Vector3 pos = cam.transform.position;
                pos.x += (-xmitDrone.GetComponent<XmitDrone>().GetSpeed()) * Time.deltaTime;
                cam.transform.position = pos;
            }
        }
    }

    private void ResetCamera()
    {
        // While any step is pending, every pending step runs each frame. The else branch runs on
        // the frame after the last flag clears.
        if(cameraSizeNeedsReset || cameraWorldPlayerPosNeedsReset || playerWorldNeedMovedToLaunchAgain)
        {
            if(!audioPlayedForCooldown)
            {
                GameSFXController.instance.PlayXmitCooldownSFx(false);
                audioPlayedForCooldown = true;
            }

            if(cameraSizeNeedsReset)
            {
                // Lerp by deltaTime alone eases in more slowly than the zoom-out and only
                // approaches 10, so the size snaps once below 10.9. From 20 this takes about 150
                // frames at 0.016 s.
                cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, defaultCameraZoom, Time.deltaTime);
                if(cam.orthographicSize <= 10.9f)
                {
                    cam.orthographicSize = defaultCameraZoom;
                    cameraSizeNeedsReset = false;
                }
            }

            if(cameraWorldPlayerPosNeedsReset)
            {
                // Subtracting the camera's own x puts the camera at x 0 and shifts the player and
                // the world by the same amount in one frame, so nothing moves on screen. For
                // example, a camera at 35 moves to 0 and the player moves 35 left.
                float screenMovement = cam.transform.position.x;
                Vector3 pos = cam.transform.position;
                pos.x = cam.transform.position.x - screenMovement;
                cam.transform.position = pos;

                Vector3 playerPos = player.transform.position;
                playerPos.x = player.transform.position.x - screenMovement;
                player.transform.position = playerPos;

                Vector3 worldPos = world.transform.position;
                worldPos.x = world.transform.position.x - screenMovement;
                world.transform.position = worldPos;

                cameraWorldPlayerPosNeedsReset = false;
            }

            if(playerWorldNeedMovedToLaunchAgain)
            {
                Vector3 playerPos = player.transform.position;
                // Rolls player and world left together at the speed read from the MoveWorld on
                // world, until the player is in the leftmost 10% of the view.
                playerPos.x = playerPos.x - (Time.deltaTime * world.GetComponent<MoveWorld>().worldSpeed);
                player.transform.position = playerPos;

                Vector3 worldPos = world.transform.position;
                worldPos.x = worldPos.x - (Time.deltaTime * world.GetComponent<MoveWorld>().worldSpeed);
                world.transform.position = worldPos;

                if (cam.WorldToViewportPoint(player.transform.position).x < 0.1)
                {
                    playerWorldNeedMovedToLaunchAgain = false;
                }
            }
        }
        else if(!cameraSizeNeedsReset && !cameraWorldPlayerPosNeedsReset && !playerWorldNeedMovedToLaunchAgain)
        {
            // Returning to Normal ends the Xmit cycle and lets FireXmit fire again. Clearing the
            // flags lets the next launch play the cooldown sound again.
            gameMode.mode = GameMode.GMode.Normal;
            resetNeeded = false;
            audioPlayedForCooldown = false;
        }
    }
}
