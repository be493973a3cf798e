using UnityEngine;

public class Actor : MonoBehaviour
{
    protected Fungus.Flowchart flowchart;
    // Start is called before the first frame update
    void Start()
    {
        flowchart = GetComponent<Fungus.Flowchart>();
    }

    public void Activate()
    {
        // Runs only if the flowchart has a block named "Activate".
        flowchart.ExecuteIfHasBlock("Activate");
    }

    public void Deactivate()
    {
        // Stops every block on the flowchart, not just Activate.
        flowchart.StopAllBlocks();
    }
}
