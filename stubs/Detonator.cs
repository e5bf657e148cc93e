// Stand-in for the third-party explosion effect's Detonator component: Explode() logs the
// explosion and where it is.
using UnityEngine;

public class Detonator : MonoBehaviour
{
    public void Explode()
    {
        Debug.Log("explosion at " + transform.position);
    }
}
