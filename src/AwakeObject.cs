/*
 * Keeps its GameObject alive across scene loads, then removes this component.
 */
using UnityEngine;

public class AwakeObject : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(this.transform.gameObject);
        Destroy(this.GetComponent<AwakeObject>());
    }
}
