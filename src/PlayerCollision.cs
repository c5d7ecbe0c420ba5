using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    private PlayerStats playerStats;
    // Start is called before the first frame update
    void Start()
    {
        // The stats sit on a parent, so this collider can be on a child object.
        playerStats = GetComponentInParent<PlayerStats>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Any contact with an asteroid counts as a hit.
        if(collision.gameObject.GetComponent<AsteroidCollision>())
        {
            playerStats.PlayerHit();
        }
    }
}
