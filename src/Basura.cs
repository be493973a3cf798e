using UnityEngine;

/// <summary>
/// Only logs one message when it starts.
/// </summary>
public class Basura : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Big scronch");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
