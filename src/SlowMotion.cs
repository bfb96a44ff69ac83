using UnityEngine;

/// <summary>
/// Marker component. Step looks for it among its parent's children and sets Time.timeScale to 0.65
/// when it finds one.
/// </summary>
public class SlowMotion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
