using UnityEngine;
using VacuumShaders.CurvedWorld;

[AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Player")]
public class _PlayerMovement : MonoBehaviour
{
    public float forwardSpeed;
    public float jumpSpeed;
    public float gravity;

    CharacterController controller;
    Animator animator;

    [SerializeField]private float maxSpeedWithoutBooster = 25;
    [SerializeField]private float maxSpeedWithBooster = 35;


    Vector3 moveDirection = Vector3.zero;

    void Awake()
    {
        animator = GetComponent<Animator>();

        controller = GetComponent<CharacterController>();

    }


    void Update()
    {
        Movement();
    }

    /// <summary>
    /// Gravity lowers the vertical speed every frame, and controller.Move scales by deltaTime so
    /// speed stays independent of frame rate.
    /// </summary>
    void Movement()
    {
        ForWordMovement();

        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);

    }
    void ForWordMovement()
    {
        // Only sideways motion comes from device tilt, halved, then turned into world space by the
        // player's rotation. The vertical speed from Jump and gravity is kept.
        moveDirection = new Vector3(Input.acceleration.x/2, moveDirection.y, 0f);
        moveDirection = transform.TransformDirection(moveDirection);  
    }


    void InceaseSpeedWithTime()
    {
        if(forwardSpeed <= maxSpeedWithoutBooster)
        {
            // Grows 2% per second while at or below 25. For example, 20 increases by 0.4 per
            // second.
            forwardSpeed = forwardSpeed+(forwardSpeed/50 * Time.deltaTime);
        }
    }

    public void Slide()
    {
        animator.SetBool("Slide", true);
        Invoke("ResetSlide", 0.2f);
    } 

    void ResetSlide()
    {
        animator.SetBool("Slide", false);
    }
    public void Jump()
    {
        moveDirection.y = jumpSpeed;
        animator.SetBool("Jump", true);
        Invoke("JumpReset", 0.2f);
    }

    void JumpReset()
    {
        animator.SetBool("Jump", false);
    }

    public void Reset()
    {
        forwardSpeed = 40;
        jumpSpeed = 1000;
        transform.rotation = Quaternion.identity;
    }

    public void SpeedUp()
    {
        forwardSpeed =  maxSpeedWithBooster;
    }

    public void NormalSpeed()
    {
        // Half the booster maximum: 17.5 with the default of 35.
        forwardSpeed = maxSpeedWithBooster/2;
    }


}
