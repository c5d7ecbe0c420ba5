/*
 * Moves the player with WASD inside a rectangle while the mode is Intro or Normal. Each pressed
 * key builds a new position from the current one and passes it to ClampToBounds. ClampToBounds
 * first lets MoveCamera scroll vertically, then writes the clamped position. Diagonal input
 * therefore applies two separately clamped steps in one frame.
 */
using UnityEngine;

[System.Serializable]
public class Boundary
{
    /// <summary>
    /// World-space limits on the player's x and y, set in the inspector.
    /// </summary>
    public float xMin, xMax, yMin, yMax;
}

public class Movement : MonoBehaviour
{
    private GameMode gameMode;
    public Boundary boundaries;
    public MoveCamera moveCamera;
    public float forwardSpeed = 10.0f;
    public float verticalSpeed = 5.0f;
    public float backwardSpeed = 5.0f;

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
                NormalMovementInput();
                break;
            case GameMode.GMode.Normal:
                NormalMovementInput();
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

    private void NormalMovementInput()
    {
        if (Input.GetKey(KeyCode.W)) // up
        {
            Vector3 pos = transform.position;
            pos.y += Time.deltaTime * verticalSpeed;
            ClampToBounds(pos);
        }

        if (Input.GetKey(KeyCode.S)) // down
        {
            Vector3 pos = transform.position;
            pos.y += Time.deltaTime * -verticalSpeed;
            ClampToBounds(pos);
        }

        if (Input.GetKey(KeyCode.A)) // backward
        {
            Vector3 pos = transform.position;
            // Backward has its own speed, so with the defaults, holding A moves 5 units/s and
            // holding D moves 10.
            pos.x += Time.deltaTime * -backwardSpeed;
            ClampToBounds(pos);
        }

        if (Input.GetKey(KeyCode.D)) // forward
        {
            Vector3 pos = transform.position;
            pos.x += Time.deltaTime * forwardSpeed;
            ClampToBounds(pos);
        }
    }
    private void ClampToBounds(Vector3 newPos)
    {
        // The camera check uses the position from before this step, with verticalSpeed as the
        // scroll rate.
        moveCamera.PlayerMovingYAxis(transform.position, verticalSpeed);
        // The two-argument Vector3 constructor sets z to 0, so the player stays on the z = 0
        // plane.
        transform.position = new Vector3(Mathf.Clamp(newPos.x, boundaries.xMin, boundaries.xMax), Mathf.Clamp(newPos.y, boundaries.yMin, boundaries.yMax));
    }
}
