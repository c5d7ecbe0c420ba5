/*
 * Keeps asteroids from colliding with each other and lets other objects remove an asteroid by
 * destroying its parent.
 */
using UnityEngine;

public class AsteroidCollision : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // FindObjectOfType returns any one AsteroidCollision in the scene, which can be this one,
        // so this disables collision with a single collider only.
        Physics.IgnoreCollision(GetComponent<Collider>(), FindObjectOfType<AsteroidCollision>().GetComponent<Collider>());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.GetComponent<AsteroidCollision>())
        {
            Debug.Log("collision between 2 asteriods");
            // Two asteroids that touch have their collision turned off at first contact, so later
            // frames let them pass through each other.
            Physics.IgnoreCollision(collision.gameObject.GetComponent<Collider>(), gameObject.GetComponent<Collider>());
            Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), collision.gameObject.GetComponent<Collider>());
        }
        else
        {
            Debug.Log("collided with" + collision.transform.name);
        }
    }

    public void DestroyAsteroid()
    {
        // Destroys the parent, so the collider must sit on a child of the object to be removed.
        Destroy(gameObject.transform.parent.gameObject);
    }
}
