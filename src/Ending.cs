using UnityEngine;

public class Ending : MonoBehaviour
{
    private GameMode gameMode;
    /// <summary>
    /// The world scrolls toward negative x, so the ending fires once it has moved far enough left.
    /// </summary>
    public float worldXPosTrigger = -195f; // world x X pos needs be lower then this to activate ending

    public GameObject EndingText;
    public GameObject bigShip;
    public GameObject player;
    private Camera cam;
    public GameObject world;

    public AudioClip endMusic;
    public AudioSource musicSource;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        gameMode = GameMode.instance;
        EndingText.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Once End is set the position check stops, so the end music starts only once; a pause
        // during the ending leaves it stopped.
        if(gameMode.mode != GameMode.GMode.End && gameMode.mode != GameMode.GMode.Pause)
        {
            CheckWorldPosition();
        }

        if(gameMode.mode == GameMode.GMode.End)
        {
            ZoomOutCamera();
            EndingText.SetActive(true);
        }
    }

    private void CheckWorldPosition()
    {
        if(world.transform.position.x <= worldXPosTrigger)
        {
            gameMode.mode = GameMode.GMode.End;
            musicSource.Stop();
            musicSource.PlayOneShot(endMusic);
        }
    }
    private void ZoomOutCamera()
    {
        var targetZoom = 20.0f;
        // Eases toward size 20; each frame closes 2*deltaTime of the remaining gap.
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, targetZoom, 2.0f * Time.deltaTime);
        // The camera pans right until the player sits in the left tenth of the view.
        if (cam.WorldToViewportPoint(player.transform.position).x > 0.1f)
        {
            Vector3 pos = cam.transform.position;
            float scrollSpeed = 5.0f;
            pos.x += scrollSpeed * Time.deltaTime;
            cam.transform.position = pos;
        }
    }
}
