using UnityEngine;
using UnityEngine.UI;

public class UiTest : MonoBehaviour
{
    public GameObject button;

    // Start is called before the first frame update
    void Start()
    {
        // Spawns one button under this object when it starts.
        Instantiate(button, transform);
    }
}
