/*
 * Flies a launched drone along +x at movementSpeed each frame until its straight-line distance
 * from launchPosition reaches maxLaunchDistance, then stops for good and plays an arrival sound.
 * Other scripts poll GetReachedPoint to learn that it has landed.
 */
using UnityEngine;

public class XmitDrone : MonoBehaviour
{
    public Vector3 launchPosition = new Vector3();
    float distanceFromPlayer;
    float maxLaunchDistance;
    bool reachedPoint = false;

    float movementSpeed = 12f;

    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        if(reachedPoint == false)
        {
            Vector3 newPosition = this.transform.position;
            newPosition.x += Time.deltaTime * movementSpeed;
            this.transform.position = newPosition;

            CalculateDistanceFromLaunch();
        }

        
    }

    public void SetLaunchPosition(Vector3 launchPos)
    {
        launchPosition = launchPos;
    }

    public void SetLaunchDistance(float newMaxLaunchDistance)
    {
        maxLaunchDistance = newMaxLaunchDistance;
    }

    public void SetSpeed(float nSpeed)
    {
        movementSpeed = nSpeed;
    }

    public float GetSpeed()
    {
        return movementSpeed;
    }

    private void CalculateDistanceFromLaunch()
    {
        distanceFromPlayer = Vector3.Distance(transform.position, launchPosition);

        // If SetLaunchDistance is never called the limit is 0, so the first moved frame already
        // counts as arrived; at 12 units per second a limit of 6 takes about half a second.
        if(distanceFromPlayer >= maxLaunchDistance)
        {
            reachedPoint = true;
            GameSFXController.instance.PlayXmitDroneReachedDestination(false);
        }

    }

    public bool GetReachedPoint()
    {
        return reachedPoint;
    }

    public void DestoryDrone()
    {
        Destroy(this.gameObject);
    }
}
