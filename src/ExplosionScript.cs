/*
 * Destroys its own game object when DeleteExplosion is called.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour
{

    public void DeleteExplosion()
    {
        Destroy(this.gameObject);
    }
}
