/*
 * NPC random walker alternating walk and wait phases. ChooseDirection picks one of four axis
 * directions, raycasts ahead against layer_mask, and shortens walkCounter so the walk stops at a
 * nearby obstacle. Update spends walkCounter while applying velocity, then spends waitCounter at
 * zero velocity before choosing again. Any collision ends the current walk.
 */
using UnityEngine;

public class MoveNPCs : MonoBehaviour
{
    [SerializeField, Range(0f, 200f)]
    private float moveSpeed = 0.08f;

    [SerializeField]
    private float rayCastDistance;

    private Rigidbody2D myRigidBody;

    public bool isWalking;

    public float walkTime;
    private float walkCounter;

    public float waitTime;
    private float waitCounter;

    private Vector2 walkDirection;

    private Animator npcAnim;

    [SerializeField]
    private Transform npcRayCastposition;

    private Vector2 lastMoveDirection;

    private float projectedDistance;

    private float movementDistance;

    private RaycastHit2D hit;

    public LayerMask layer_mask;
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
        npcAnim = GetComponent<Animator>();
        // Without an assigned origin, rays start from the NPC's own transform.
        if (npcRayCastposition == null)
            npcRayCastposition = GetComponent<Transform>();

        waitCounter = waitTime;
        walkCounter = walkTime;

        // Distance of a full walk, e.g. walkTime 2 at speed 0.08 gives 0.16 units.
        projectedDistance = walkTime * moveSpeed;

        // The NPC starts walking at once, so the first wait follows the first walk.
        ChooseDirection();
    }

    // Update is called once per frame
    void Update()
    {
        if (isWalking)
        {
            if(hit.collider == null) {
                Debug.DrawRay(npcRayCastposition.position, walkDirection * rayCastDistance, Color.red);
            }
            
            if(hit.collider != null)
            {
                Debug.DrawRay(npcRayCastposition.position, walkDirection * rayCastDistance, Color.green);
            }
            walkCounter -= Time.deltaTime;

            myRigidBody.velocity = walkDirection * moveSpeed;

            Debug.Log(myRigidBody.velocity.ToString() + "    " + walkDirection.ToString() + "  " + moveSpeed);

            // Velocity was already applied this frame, so the last frame of a walk still moves.
            if(walkCounter < 0)
            {
                // Stores full velocity, not a unit vector, e.g. (0.08, 0).
                lastMoveDirection = myRigidBody.velocity;
                isWalking = false;
                waitCounter = waitTime;
            }

        }

        else
        {
            waitCounter -= Time.deltaTime;
            myRigidBody.velocity = Vector2.zero;

            if(waitCounter < 0)
            {
                // Re-rolls until the chosen direction has no hit or a hit at least 0.05 units
                // away, at most four times, so a boxed-in NPC takes the short walk it rolled last
                // instead of hanging.
                int rolls = 0;
                do
                {
                    ChooseDirection();
                } while (hit.distance < 0.05f && hit.collider != null && ++rolls < 4) ;
                
            }
        }

        npcAnim.SetFloat("LastMoveX", lastMoveDirection.x);
        npcAnim.SetFloat("LastMovey", lastMoveDirection.y);
        npcAnim.SetFloat("MoveX", myRigidBody.velocity.x);
        npcAnim.SetFloat("MoveY", myRigidBody.velocity.y); ;
    }

    public void ChooseDirection()
    {
        switch (Random.Range(0, 4))
        {
            case 0:
                walkDirection = new Vector2(1, 0);
                break;

            case 1:
                walkDirection = new Vector2(0, 1);
                break;

            case 2:
                walkDirection = new Vector2(-1, 0);
                break;

            case 3:
                walkDirection = new Vector2(0, -1);
                break;

        }
        // A miss leaves collider null and distance 0.
        hit = Physics2D.Raycast(npcRayCastposition.position, walkDirection, rayCastDistance, layer_mask);
        isWalking = true;

        // With projectedDistance 0.16 and a hit at 0.1, walkCounter becomes 0.1 / 0.08 = 1.25 s; a
        // miss or a farther hit keeps walkTime. A hit exactly at projectedDistance matches neither
        // branch and leaves walkCounter unchanged.
        if (projectedDistance < hit.distance || hit.collider == null) 
        {
            walkCounter = walkTime;
        }
        else if (projectedDistance > hit.distance)
        {
            walkCounter = hit.distance / moveSpeed;
        }
        Debug.Log(walkCounter);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The next Update subtracts deltaTime, making the counter negative, so the walk ends on
        // that frame.
        walkCounter = 0;
    }
}
