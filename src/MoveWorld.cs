/*
 * Scrolls this object left along x at worldSpeed units per second while the mode is Normal or
 * Dead, and holds it still in every other mode.
 */
using UnityEngine;

public class MoveWorld : MonoBehaviour
{
    private GameMode gameMode;
    public float worldSpeed = 10.0f;

    // Start is called before the first frame update
    void Start()
    {
        gameMode = GameMode.instance;
    }

    // Update is called once per frame
    void Update()
    {
        switch (gameMode.mode)
        {
            case GameMode.GMode.Intro:
                break;
            case GameMode.GMode.Normal:
                WorldMovement();
                break;
            case GameMode.GMode.Xmit:
                break;
            case GameMode.GMode.Dead:
                // Moving in Dead keeps the scene drifting during the game over countdown; at 10
                // units/s, the default 2 s timer scrolls 20 units.
                WorldMovement();
                break;
            case GameMode.GMode.Pause:
                break;
            default:
                break;
        }
    }

    private void WorldMovement()
    {
        Vector3 pos = transform.position;
        pos.x -= Time.deltaTime * worldSpeed;
        transform.position = pos;
    }
}
