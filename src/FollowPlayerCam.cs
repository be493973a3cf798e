/*
 * Keeps the camera at its starting offset from the target, easing toward that spot each physics
 * step.
 */
using UnityEngine;

public class FollowPlayerCam : MonoBehaviour
{
    public Transform target;
    public float lerpSpeed;
    protected Vector3 baseOffset;

    // Start is called before the first frame update
    void Start()
    {
        baseOffset = transform.position - target.position;
    }

    private void FixedUpdate()
    {
        // Lerp clamps the fraction at one, so large lerpSpeed values snap straight there.
        Vector3 targetPos = Vector3.Lerp(transform.position, target.position + baseOffset, lerpSpeed * Time.fixedDeltaTime);
        transform.position = targetPos;

    }
}
