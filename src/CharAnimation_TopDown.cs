/*
 * Drives a top-down character's Animator from input direction and rigidbody velocity. Update reads
 * both move axes from the controller_manager_script singleton while CharacterStatus allows
 * movement, refreshes the facing flags, then pushes every parameter each frame. FixedUpdate
 * samples ground contact and a cleaned velocity, which the walking, idle and landing parameters
 * read on the next Update. Win and lose flags come from the shared GameIsOn asset.
 */
using UnityEngine;

public class CharAnimation_TopDown : MonoBehaviour
{

    [SerializeField]
    private InputController input;

    private Rigidbody2D body;
    private Ground ground;
    public Animator animator;

    public Vector2 velocity;
    private Vector2 direction;

    public bool onGround;
    public bool facingDown = true;

    public bool facingRight;
    public bool facingLeft;
    public bool facingUp;

    public bool gameStarted;
    
    [SerializeField]
    public CharacterStatus charBasics;

    [SerializeField]
    public GameIsOn gameOn;

    // Start is called before the first frame update
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        ground = GetComponent<Ground>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (charBasics.isCharacterMovable) {
            direction.x = controller_manager_script.instance.retrieveMoveInputX();
            direction.y = controller_manager_script.instance.retrieveMoveInputY();
            IsCharacterFacingWhere();
        }
        else {
            direction.x = 0f;
            direction.y = 0f;
        }
        EvaluateAndApplyAnimation();
    }

    void IsCharacterFacingWhere()
    {
        // Facing only changes on nonzero input, so releasing the stick keeps the last facing. A
        // diagonal such as (1, 1) sets both facingRight and facingUp.
        if(direction.SqrMagnitude() != 0)
        {
            facingRight = direction.x > 0;
            facingLeft = direction.x < 0;
            
            facingUp = direction.y > 0;
            facingDown = direction.y < 0;
        }

    }

    private void FixedUpdate()
    {
        onGround = ground.GetOnGround();
        // Components under 0.001 in magnitude become exactly 0, so the != 0 and sign tests below
        // don't flicker on residual drift.
        velocity = new Vector2(Mathf.Abs(body.velocity.x) < 0.001 ? 0: body.velocity.x, Mathf.Abs(body.velocity.y) < 0.001 ? 0 : body.velocity.y);
    }

    void EvaluateAndApplyAnimation()
    {

        //Deal with Moving up, down and stop

        animator.SetFloat("MoveX", direction.x);
        animator.SetFloat("MoveY", direction.y);

        // LastMove updates only when an axis is exactly ±1. Digital input (1, 0) updates it; a
        // partial analog value (0.5, 0) or zero input keeps the previous values.
        if (direction.x == 1 || direction.x == -1 || direction.y == 1 || direction.y == -1)
        {
            animator.SetFloat("LastMoveX", direction.x);
            animator.SetFloat("LastMoveY", direction.y);
        }
        
        animator.SetBool("IsFacingDown", facingDown);
        animator.SetBool("IsFacingSide", facingRight || facingLeft);
        animator.SetBool("IsFacingUp", facingUp);

        animator.SetBool("IsWalkingHorizontal", velocity.x != 0);
        animator.SetBool("IsWalkingUp", velocity.y > 0);
        animator.SetBool("IsWalkingDown", velocity.y < 0);


        // True for any airborne vertical speed below 2, so it covers falling as well as the top of
        // a rise.
        animator.SetBool("isLanding", velocity.y < 2 && !onGround);
        animator.SetBool("isIdle", (Mathf.Abs(velocity.y) < 0.01) && (Mathf.Abs(velocity.x) < 0.01));

        // These two bools are only ever set true here, never back to false.
        if (gameOn.hasGameStarted && !gameOn.isAppleGameRunning)
        {
            if (gameOn.hasLostGame)
            {
                animator.SetBool("hasLostGame", gameOn.hasLostGame);
            }

            if (gameOn.hasWonGame)
            {
                animator.SetBool("hasWonGame", gameOn.hasWonGame);
            }
        }


    }
}
