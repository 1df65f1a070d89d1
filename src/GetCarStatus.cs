using UnityEngine;

/// <summary>
/// Holds only a MyHealth reference assigned in the Inspector.
/// </summary>
public class GetCarStatus : MonoBehaviour
{
    public MyHealth mh;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
