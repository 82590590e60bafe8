using UnityEngine;


/// <summary>
/// Unity adds a CircleCollider2D whenever this component is attached.
/// </summary>
[RequireComponent(typeof(CircleCollider2D))]
public class Piranha : MonoBehaviour
{
    [SerializeField] private int danioMordida;

    private CircleCollider2D piranhaCollider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
