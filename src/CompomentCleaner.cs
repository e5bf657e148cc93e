/*
 * When flagged as the first level, strips the navigation, health, control, shooting and info
 * components from this GameObject at start.
 */
using UnityEngine;

public class CompomentCleaner : MonoBehaviour
{
    public bool bFirstLevel;
    void Start()
    {
        if ( bFirstLevel )
        {
            // Destroy removes each component at the end of the current frame, not immediately.
            Destroy(GetComponent< NavMeshAgent >());
            Destroy(GetComponent< Health >());
            Destroy(GetComponent< controller >());
            Destroy(GetComponent< computerController >());
            Destroy(GetComponent< NavigationPoints >());
            Destroy(GetComponent< Shooting >());
            Destroy(GetComponent< Info >());
        }
    }
}
