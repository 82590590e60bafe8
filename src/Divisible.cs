using UnityEngine;

/// <summary>
/// Has no state or logic. Start and Update do nothing.
/// </summary>
public class Divisible : MonoBehaviour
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
