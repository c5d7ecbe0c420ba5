/*
 * Acts as a removal boundary: any asteroid that collides with this object has its parent destroyed
 * through DestroyAsteroid.
 */
using UnityEngine;

public class OffWorldScreenDeletion : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.GetComponent<AsteroidCollision>())
        {
            collision.gameObject.GetComponent<AsteroidCollision>().DestroyAsteroid();
        }
        
    }
}
