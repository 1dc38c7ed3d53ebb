using UnityEngine;

public class CharAnimation : MonoBehaviour {
    [SerializeField] InputController    input;
    [SerializeField] public GameIsOn    gameOn;
    [SerializeField] RemainingTime      time;
    [SerializeField] public CharacterStatus charBasics;

    private Rigidbody2D body;
    private Ground ground;
    public Animator animator;
    public Vector2 velocity;
    private Vector2 direction; // Dirección del movimiento basado en las teclas presionadas.

    public bool onGround;
    public bool gameStarted;

    // Character facing system:
    public bool facingRight = true;
    [HideInInspector]public Vector3 theScale = new Vector2(1,1); // Used in flip() to flip sprite.

    // Use this for initialization
    private void Start () {
        body = GetComponent<Rigidbody2D>();
        ground = GetComponent<Ground>();
        animator = GetComponent<Animator>();
    }

    // Terminado el frame actual, realiza lo correspondiente con las fisicas.
    private void FixedUpdate()
    {
        onGround = ground.GetOnGround();
        // Components under 0.001 snap to zero so physics residue does not toggle walking or idle.
        velocity = new Vector2(Mathf.Abs(body.velocity.x) < 0.001 ? 0 : body.velocity.x,
                               Mathf.Abs(body.velocity.y) < 0.001 ? 0 : body.velocity.y);
    }
    
    /// <summary>
    /// Mirrors the sprite by negating x scale; facingRight changes only with nonzero input.
    /// </summary>
    private void flip() {
        theScale = body.transform.localScale;
        theScale.x *= -1;
        body.transform.localScale = theScale;
        // Facing Right system:
        if(direction.x != 0) {
            facingRight = direction.x > 0;
		}
    }

    // Update is called once per frame
    void Update () {
        // recibes los imputs y determina los parametros de las fisicas.
        if(gameOn.hasGameStarted && gameOn.isAppleGameRunning && charBasics.isCharacterMovable){
            // Input is read only while the game runs and the character can move; otherwise
            // direction keeps its last value.
            direction.x =  controller_manager_script.instance.retrieveMoveInputX();
            // Flips only when input opposes the facing, so holding one direction flips once.
            if ((direction.x > 0 && !facingRight) || (direction.x < 0 && facingRight)) {
               flip();
            }
        }
        EvaluateAndApplyAnimation();
	}


    // Determina las animaciones del personaje.
    private void EvaluateAndApplyAnimation()
    {
        // Outside the apple game these three keep their last values, while idle and win/lose below
        // still update.
        if(gameOn.hasGameStarted && gameOn.isAppleGameRunning){
            animator.SetBool("isWalking", velocity.x != 0);
            // Between -0.02 and 0.02 vertical speed, neither jumping nor landing is set.
            animator.SetBool("isJumping", velocity.y > 0.02 && !onGround);
            animator.SetBool("isLanding", velocity.y < -0.02f && !onGround);
        }

        // Idle uses a tighter 0.01 margin, so a slow drift can leave every movement state false.
        animator.SetBool("isIdle", Mathf.Abs(velocity.y) < 0.01 && Mathf.Abs(velocity.x) < 0.01);
        animator.SetBool("hasLostGame", gameOn.hasLostGame);
        animator.SetBool("hasWonGame", gameOn.hasWonGame);
    }   

}
