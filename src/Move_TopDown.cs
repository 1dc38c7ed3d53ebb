/*
 * Top-down eight-direction mover. Update reads both axes from the singleton, normalizes them so
 * diagonals aren't faster, derives desiredVelocity and saves the body position into
 * CharacterStatus every frame. FixedUpdate eases each velocity component toward the target, or
 * zeroes velocity when movement is off. Awake spawns at the saved position, which
 * change_scene_cinematic.set_character can write before a scene load.
 */
using UnityEngine;

public class Move_TopDown : MonoBehaviour
{
    [SerializeField, Range(0f, 2f)]
    private float maxSpeed = 0.3125f; // m per second
    
    [SerializeField, Range(0f, 16f)]
    private float maxAcceleration = 2.5f; // m per second squared

    [SerializeField, Range(0f, 10f)]
    private float maxAirAcceleration = 4f;

    [SerializeField, Range(0f, 10f)]
    private float movementMultiplier = 6.4f;

    [SerializeField]
    public InputController input;

    private Vector2 direction;
    private Vector2 desiredVelocity;
    private Vector2 velocity;
    private Rigidbody2D body;
    private Ground ground;

    [SerializeField]
    public CharacterStatus charBasics;
    
    private float maxSpeedChange;
    private float acceleration;

    private bool onGround;

    [SerializeField]
    public GameIsOn gameOn;

    private PolygonCollider2D col;

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        ground = GetComponent<Ground>();
        col = GetComponent<PolygonCollider2D>();

        // A stored position of exactly zero counts as unset and falls back to (0.8, 7, 0).
        if (charBasics.characterPosition == Vector3.zero)
        {
            body.transform.position = new Vector3(0.8f, 7.0f, 0f);
        }
        else {
            body.transform.position = charBasics.characterPosition;
        }
    }

    void Update()
    {
        if (charBasics.isCharacterMovable) {
            direction = new Vector2(controller_manager_script.instance.retrieveMoveInputX(), controller_manager_script.instance.retrieveMoveInputY()).normalized;

            // With defaults, 0.3125 × 6.4 = 2 units/s before friction.
            desiredVelocity = direction * Mathf.Max(maxSpeed * movementMultiplier - ground.GetFriction(), 0f);
        }

        // Saved even while immovable, so the stored position tracks scripted motion too.
        charBasics.characterPosition =  body.transform.position;
        
    }

    void FixedUpdate()
    {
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

        // Defaults give 2.5 × 6.4 = 16 grounded and 4 × 6.4 = 25.6 airborne.
        acceleration = onGround ? maxAcceleration * movementMultiplier : maxAirAcceleration * movementMultiplier;
        maxSpeedChange = acceleration * Time.deltaTime;

        velocity = new Vector2(Mathf.MoveTowards(velocity.x, desiredVelocity.x, maxSpeedChange), Mathf.MoveTowards(velocity.y, desiredVelocity.y, maxSpeedChange));

        body.velocity = velocity;
    }

    public void StopMovement() {
        charBasics.isCharacterMovable = false;
    }

    public void EnableMovement() {
        charBasics.isCharacterMovable = true;
    }

    /// <summary>
    /// Giving control back turns the PolygonCollider2D off; deactivate_control turns it on again.
    /// </summary>
    public void activate_control()
    {
        charBasics.isCharacterMovable = true;
        col.enabled = false;
    }

    public void deactivate_control()
    {
        charBasics.isCharacterMovable = false;
        col.enabled = true;
    }



}
