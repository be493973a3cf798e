/*
 * Turns the linked actor on when a collider tagged Player enters this trigger, and off once the
 * player has been outside for more than three seconds. Coming back in during that wait clears the
 * countdown, so the actor keeps running.
 */
using UnityEngine;

public class ActorTrigger : MonoBehaviour
{
    public Actor actor;
    // Start is called before the first frame update
    float timer;
    bool exiting;
    const float wait = 3f;

    void Start()
    {
        timer = 0f;
        exiting = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(exiting)
        {
            timer += Time.deltaTime;
            // Strictly greater, so the actor stops on the first frame after three seconds of frame
            // time have built up.
            if(timer > wait)
            {
                actor.Deactivate();
                exiting = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            actor.Activate();
            timer = 0f;
            exiting = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            timer = 0f;
            exiting = true;
        }
    }
}
