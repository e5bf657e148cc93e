/*
 * Moves the object toward to at 250 units per second and destroys it on arrival.
 */
using UnityEngine;

public class BulletPath : MonoBehaviour
{
    public Vector3 to = Vector3.zero;

    private void Update()
    {
        // A zero target means none is set, so the object stays put.
        if ( to != Vector3.zero )
        {
            transform.position = Vector3.MoveTowards(transform.position, to, Time.deltaTime * 250f);
            if ( Vector3.Distance(transform.position, to) < 0.01f )
            {
                Destroy(transform.gameObject);
            }
        }
    }
}
