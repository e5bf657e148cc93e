/*
 * Chooses toSwat as the destination unless it is zero, otherwise toTerrorists, and places the
 * object at a fixed start point; Update then tracks time spent near that destination.
 */
using UnityEngine;

public class CopterSupport : MonoBehaviour
{
    public Vector3 toSwat = Vector3.zero;
    public Vector3 toTerrorists = Vector3.zero;
    private Vector3 to = Vector3.zero;
    /// <summary>
    /// Seconds accumulated while within 0.1 units of the destination.
    /// </summary>
    float onPosition = 0f;
    int counter = 0;

    void Start()
    {
        if ( toSwat == Vector3.zero )
        {
            to = toTerrorists;
        }
        else
        {
            to = toSwat;
        }
        this.transform.position = new Vector3(-80f, 20f, 40f);
    }
    void Update()
    {
        if ( Vector3.Distance(this.transform.position, to) < 0.1f )
        {
            onPosition += Time.deltaTime;
            // Passes once more than one second has been spent there while counter is still zero.
            if ( counter == 0 && onPosition > 1f )
            {

            }
        }
    }
    void makeSoldier()
    {
        
    }

}
