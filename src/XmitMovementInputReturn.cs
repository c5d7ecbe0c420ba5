/*
 * Turns left clicks into movement points while in Xmit mode. A click counts only while the cursor
 * is over this object's collider, a drone exists and has reached its point, and XmitMove has not
 * yet filled its chain. Each hit spawns a point prefab under xmitMovementPointHolder and hands it
 * to XmitMove.
 */
using UnityEngine;

public class XmitMovementInputReturn : MonoBehaviour
{
    private float inputX;
    private float inputY;

    public GameObject pointPrefab;

    public GameObject xmitMovementPointHolder;

    public XmitMove xmitMove;
    private GameMode gameMode;

    private void Start()
    {
        gameMode = GameMode.instance;
    }

    void OnMouseOver()
    {
        if(gameMode.mode == GameMode.GMode.Xmit)
        {
            if(xmitMove.GetDrone() != null)
            {
                if(xmitMove.GetDrone().GetComponent<XmitDrone>().GetReachedPoint() == true)
                {
                    if(xmitMove.GetMaxXmitActionsSet() == false)
                    {
                        if(Input.GetMouseButtonDown(0) == true)
                        {
                            RaycastHit hit;
                            Ray mousePointMove = Camera.main.ScreenPointToRay(Input.mousePosition);

                            Debug.DrawRay(mousePointMove.origin, mousePointMove.direction * 10000000f, Color.green, 10.0f);

                            // The ray can hit any collider under the cursor, not only this one;
                            // the hit position in world space becomes the new point.
                            if (Physics.Raycast(mousePointMove, out hit, 100000000f))
                            {
                                // inputX and inputY are used only for the log line below.
                                inputX = hit.point.x;
                                inputY = hit.point.y;
                                Debug.Log("Mouse Click at location: (X:" + inputX.ToString() + " Y:" + inputY.ToString() + ")");

                                GameObject newPoint = Instantiate(pointPrefab, hit.point, Quaternion.identity);

                                newPoint.transform.SetParent(xmitMovementPointHolder.transform);

                                // After the third point, GetMaxXmitActionsSet returns true and
                                // further clicks are ignored until the chain finishes.
                                xmitMove.AddXmitMoveToList(newPoint);


                                //play sound effect for selecting location
                                GameSFXController.instance.PlayXmitLocationSelectionSFX(false);



                            }

                        }
                    }
                }
            }
            
        }
    }
}
