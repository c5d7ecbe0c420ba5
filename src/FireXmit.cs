/*
 * Launches a transmit drone when Space is held in Normal mode and the player's energy is full. The
 * new drone gets its travel distance, start point and speed, then is handed to the camera and to
 * XmitMove, and the mode switches to Xmit. That switch stops further launches until the mode
 * returns to Normal.
 */
using UnityEngine;

public class FireXmit : MonoBehaviour
{
    public GameObject xmitPrefab;
    public Transform launchPosition;

    private GameMode gameMode;
    public XmitMove xmitMove;
    public MoveCamera moveCamera;
    private PlayerStats playerStats;

    public float distanceXmitShouldTravel = 60.0f;
    public float xmitSpeed = 20.0f;

    // Start is called before the first frame update
    void Start()
    {
        playerStats = GetComponent<PlayerStats>();
        gameMode = GameMode.instance;
    }

    void Update()
    {
        switch (gameMode.mode)
        {
            case GameMode.GMode.Intro:
                break;
            case GameMode.GMode.Normal:
                if (Input.GetKey(KeyCode.Space))
                {
                    FireXmitDrone();
                }
                break;
            case GameMode.GMode.Xmit:
                break;
            case GameMode.GMode.Dead:
                break;
            case GameMode.GMode.Pause:
                break;
            default:
                break;
        }
    }

    private void FireXmitDrone()
    {
        // Only a full energy bar allows a launch, and the energy is taken before the drone spawns.
        if (playerStats.IsMaxEnergy())
        {
            playerStats.RemoveEnergry();
            GameObject currDrone = Instantiate(xmitPrefab, launchPosition.position, launchPosition.rotation);
            currDrone.GetComponent<XmitDrone>().SetLaunchDistance(distanceXmitShouldTravel);
            // The start point is this object's position, not launchPosition.
            currDrone.GetComponent<XmitDrone>().SetLaunchPosition(transform.position);
            currDrone.GetComponent<XmitDrone>().SetSpeed(xmitSpeed);
            moveCamera.SetXmitDrone(currDrone);

            xmitMove.SetDrone(currDrone);
            // Setting Xmit here ends Space handling from the next frame on. MoveCamera's reset
            // later sets Normal again.
            gameMode.mode = GameMode.GMode.Xmit;
            GameSFXController.instance.PlayXmitLaunchSFX(false);
        }

    }
}
