/*
 * Moves this object through a chain of clicked points and then to the drone. Points arrive through
 * AddXmitMoveToList; when the third one lands, the drone is appended as a fourth and last stop,
 * and Update starts running XmitMoveAction. That method waits hangTimerLength seconds, then glides
 * to each stop in turn. After the last stop, every point and the drone are destroyed and the state
 * is reset, so a new chain can be collected.
 */
using System.Collections.Generic;
using UnityEngine;

public class XmitMove : MonoBehaviour
{
    private int currentXmitAction;

    private List<GameObject> xmitMoveLocations = new List<GameObject>();

    private int maxXmitActions = 3;

    private bool maxXmitActionsSet;

    private GameMode gameMode;

    private GameObject drone;

    private Transform currentDestination;
    private float howCloseToDestination;
    public float AcceptableCloseDistance = 1f;
    public float xmitWarpSpeed = 10f;

    public GameObject cam;

    private float currentTimer;
    public float hangTimerLength = 2.5f;
    private bool hangComplete;

    // Start is called before the first frame update
    void Start()
    {
        gameMode = GameMode.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if(maxXmitActionsSet == true)
        {
            XmitMoveAction();
            
        }
    }
    public void AddXmitMoveToList(GameObject xmitMoveLocation)
    {

        xmitMoveLocations.Add(xmitMoveLocation);

        // The drone is read from SetDrone at this moment, so it must be set before the third point
        // is added.
        if(xmitMoveLocations.Count == maxXmitActions)
        {
            xmitMoveLocations.Add(drone);

            maxXmitActionsSet = true;

            hangComplete = false;

            GameSFXController.instance.PlayXmitCompleteSFX(false);

        }

    }

    void XmitMoveAction()
    {
        // Hang delay before any movement starts: 2.5 seconds by default after the chain fills.
        if (currentTimer < hangTimerLength)
        {
            currentTimer += Time.deltaTime;

            if (currentTimer >= hangTimerLength)
            {
                hangComplete = true;      
            }

        }

        if (hangComplete == true)
        {
            if (currentDestination == null)
            {
                currentXmitAction = 0;
                currentDestination = xmitMoveLocations[currentXmitAction].transform;
            }

            howCloseToDestination = Vector3.Distance(this.transform.position, currentDestination.position);

            if (howCloseToDestination <= AcceptableCloseDistance)
            {
                GameSFXController.instance.PlayXmitLocationReachedSFX(false);
                currentXmitAction++;

                // Count includes the appended drone, so with 3 points the run ends after the
                // fourth stop.
                if (currentXmitAction == xmitMoveLocations.Count)
                {
                    Debug.Log("Xmit Move Action Complete");
                    CleanUpXmitMove();
                    return;
                }

                currentDestination = xmitMoveLocations[currentXmitAction].transform;
            }

            else
            {
                // Each frame covers xmitWarpSpeed times deltaTime of the remaining gap, for
                // example 10 × 0.016 = 0.16, so the motion eases toward the stop until it is
                // within AcceptableCloseDistance.
                transform.position = Vector3.LerpUnclamped(transform.position, currentDestination.position, xmitWarpSpeed * Time.deltaTime);
            }

        }
        
    }

    public void SetDrone(GameObject nDrone)
    {
        drone = nDrone;
    }

    public GameObject GetDrone()
    {
        return drone;
    }

    public bool GetMaxXmitActionsSet()
    {
        return maxXmitActionsSet;
    }

    void CleanUpXmitMove()
    {
        // The list also holds the drone, so this loop destroys it as well; the camera is then told
        // to drop its drone reference.
        foreach (GameObject go in xmitMoveLocations)
        {
            Destroy(go);
        }

        currentDestination = null;
        xmitMoveLocations.Clear();
        maxXmitActionsSet = false;
        currentXmitAction = 0;

        drone.GetComponent<XmitDrone>().DestoryDrone();
        drone = null;

        cam.GetComponent<MoveCamera>().ClearXmitDrone();

        hangComplete = false;
        currentTimer = 0f;
    }

}
