using UnityEngine;

public class TouristController : MonoBehaviour
{
    Vector2 inputDir;
    Vector3 controlledDir;
    CharacterController controller;
    public Animator animator;
    // Start is called before the first frame update
    public static TouristController the;
    public bool locked;

    public float deadzone = 0.01f; // For controller analog error
    public float walkingSpeed = 4f;
    private float speedModifier=1f;

    void Awake()
    {
        // The first instance becomes the shared one.
        if(the == null)
        {
            the = this;
        }
    }

    void Start()
    {
        controller = GetComponent<CharacterController>();
        inputDir = Vector2.zero;
    }

    // Update is called once per frame
    void Update()
    {
        if (!locked)
        {
            inputDir.x = Input.GetAxis("Horizontal");
            inputDir.y = Input.GetAxis("Vertical");
        }
        else
        {
            // Zeroed input stops both movement and the walk animation.
            inputDir = Vector2.zero;
        }
        // Requires Camera.main.
        controlledDir = DirFromCameraSpace(inputDir.x, inputDir.y, deadzone);
        UpdateAnimator();
    }


    private void FixedUpdate()
    {
        // Direction comes from Update and has length at most 1. So speed tops out at walkingSpeed
        // * speedModifier, e.g. 4 units per second.
        controller.Move(controlledDir * Time.fixedDeltaTime * walkingSpeed * speedModifier);
    }

    void LockController()
    {

    }

    public Vector3 GetEffectiveSpeed()
    {
        return controlledDir;
    }

    void UpdateAnimator()
    {
        // walkH and walkV update only above 0.1 input, so the animator keeps the last facing after
        // stopping. walkMag always updates.
        if(inputDir.magnitude > 0.1f)
        {
            animator.SetFloat("walkH", inputDir.x*speedModifier);
            animator.SetFloat("walkV", inputDir.y*speedModifier);
        }
       animator.SetFloat("walkMag", inputDir.magnitude);
    }
    //sees the camera's version of the inputs - so Left (in camera space) is left for the player, regardless of camera direction
    static Vector3 DirFromCameraSpace(float h, float v, float deadzone)
    {
        // Input shorter than the deadzone is analog error and gives no direction.
        if (new Vector2(h, v).magnitude < deadzone)
        {
            return Vector3.zero;
        }
        Vector3 inputDir = (Camera.main.transform.forward * v) + (Camera.main.transform.right * h);
        // Flattened to the ground plane. Input longer than 1 is normalized, e.g. (1,1) of length
        // about 1.41 becomes 1, so diagonals are not faster.
        inputDir.y = 0;
        if (inputDir.sqrMagnitude > 1)
        {
            return inputDir.normalized;
        }
        return inputDir;
    }
}
