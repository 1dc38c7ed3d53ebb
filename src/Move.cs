/*
 * Side-scrolling horizontal mover with a timed dash. Update turns the singleton's X axis into
 * desiredVelocity; FixedUpdate eases the rigidbody's x velocity toward it, or zeroes velocity when
 * CharacterStatus marks the character immovable. While charBasics.isDashing is true, both methods
 * return early and the Dash coroutine owns the body. Awake records start position, scale and
 * animator state for later resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Move : MonoBehaviour
{
    [SerializeField, Range(0f, 200f)]
    private float maxSpeed = 3.125f; // m per second
    
    [SerializeField, Range(0f, 1600f)]
    private float maxAcceleration = 25f; // m per second squared

    [SerializeField, Range(0f, 100f)]
    private float maxAirAcceleration = 40f;

    [SerializeField, Range(0f, 100f)]
    private float movementMultiplier = 64f;

    [SerializeField, Range(0f, 20f)]
    private float dashMultiplier = 5f;

    public bool canDash = true;

    public float dashingTime = 0.2f;
    public float dashingCoolDown = 0.3f;

    [SerializeField]
    private InputController input;

    [SerializeField]
    public CharacterStatus charBasics;

    private Vector2 direction;
    private Vector2 desiredVelocity;
    private Vector2 velocity;
    private Rigidbody2D body;
    private Ground ground;

    [HideInInspector]
    public Animator animator;
    
    public DashShadow dashShadow;

    private float maxSpeedChange;
    private float acceleration;

    public bool onGround;

    [SerializeField]
    public GameIsOn gameOn;

    [HideInInspector]
    public Vector2 start_position;
    
    [HideInInspector]
    public Vector2 start_scale;

    [HideInInspector]
    public string start_animation;


    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        ground = GetComponent<Ground>();
        animator = GetComponent<Animator>();

        // A true value left in the shared asset would make Update and FixedUpdate return early
        // indefinitely, so it starts false.
        charBasics.isDashing = false;

        start_position = this.transform.position;
        start_scale = this.transform.localScale;
        start_animation = animator.GetCurrentAnimatorStateInfo(0).ToString();
    }

    void Update()
    {
        if(charBasics.isDashing)
        {
            return;
        }

        if (charBasics.isCharacterMovable) {

            direction.x = controller_manager_script.instance.retrieveMoveInputX();

            // With defaults, 3.125 × 64 = 200 units/s minus ground friction. Max clamps to 0, so
            // friction above 200 stops the character instead of reversing it.
            desiredVelocity = new Vector2(direction.x, 0f) * Mathf.Max(maxSpeed * movementMultiplier - ground.GetFriction(), 0f);
        }
       
    }

    void FixedUpdate()
    {
        if (charBasics.isDashing)
        {
            return;
        }

        if (charBasics.isCharacterMovable)
        {
            ApplyCharacterMovement();
        }
        else if (!charBasics.isCharacterMovable) {
            body.velocity = new Vector2(0f, 0f);
        }
    }

    private void ApplyCharacterMovement() {
        onGround = ground.GetOnGround();

        velocity = body.velocity;
        
        // A dash needs the game fire1 press, ground contact, a finished cooldown and existing
        // horizontal motion.
        if(controller_manager_script.instance.retrieveGameButtomX() && onGround && canDash && velocity.x != 0)
        {
            StartCoroutine(Dash());
        }
        else
        {
            // Defaults give 25 × 64 = 1600 grounded and 40 × 64 = 2560 airborne. At a 0.02 s step,
            // grounded speed changes by at most 32 per step.
            acceleration = onGround ? maxAcceleration * movementMultiplier : maxAirAcceleration * movementMultiplier;
            maxSpeedChange = acceleration * Time.deltaTime;

            velocity.x = Mathf.MoveTowards(velocity.x, desiredVelocity.x, maxSpeedChange);

            body.velocity = velocity;
        }
        
    }

    private IEnumerator Dash()
    {
        canDash = false;
        charBasics.isDashing = true;
        dashShadow.makeDashShadowEffect = true;

        float originalGravity = body.gravityScale;
        body.gravityScale = 0f;

        // Both target and step are scaled, so 200 becomes 1000 and a 32 step becomes 160. The step
        // reuses maxSpeedChange from the last normal movement step.
        desiredVelocity.x *= dashMultiplier;
        maxSpeedChange *= dashMultiplier;
        velocity.x = Mathf.MoveTowards(velocity.x, desiredVelocity.x, maxSpeedChange);

        body.velocity = velocity;

        // During this wait, the early returns keep normal movement from overwriting the dash
        // velocity.
        yield return new WaitForSeconds(dashingTime);

        
        body.gravityScale = originalGravity;

        charBasics.isDashing = false;
        dashShadow.makeDashShadowEffect = false;

        // Cooldown starts after the dash ends, so with defaults the next dash comes at least 0.5 s
        // after this one began.
        yield return new WaitForSeconds(dashingCoolDown);

        canDash = true;

    }

    public void reset_scale()
    {
        // Requires a CharAnimation on the same GameObject.
        CharAnimation char_anim = GetComponent<CharAnimation>();

        char_anim.facingRight = true;
        char_anim.theScale = new Vector3(1, 1);
        // flip() reads the transform, so it faces right again too.
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
    }
}
