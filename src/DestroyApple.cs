using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Falling apple. A Weapon-tagged trigger scores a point and removes it at once. Reaching Ground
/// freezes it, plays the smash animation and destroys it after disvanishTimeAnim.
/// </summary>
public class DestroyApple : MonoBehaviour
{

    private AudioManager audios2D;

    public float disvanishTimeAnim = 0.5f;

    // The shared points asset that a catch adds to.
    public GamePointsStorage points;

    private Animator animator;

    private Rigidbody2D rb;
    private Collider2D goCollider;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        goCollider = GetComponent<Collider2D>();
        // Looked up once, so an AudioManager must exist in the scene before this Start.
        audios2D = FindObjectOfType<AudioManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Weapon")
        {
            audios2D.Play("Catching_Apple");
            points.ApplePoints++;
            destroyingObject(this.gameObject);
        }
        else if (collision.gameObject.tag == "Ground")
        {
            // Removing the collider first stops any further trigger, such as a late catch, during
            // the smash animation. FreezeAll keeps the apple where it landed.
            Destroy(goCollider);
            rb.constraints = RigidbodyConstraints2D.FreezeAll;
            audios2D.Play("Smashed_Apple");
            StartCoroutine(DisvanishApple());
        }
    }

    private IEnumerator DisvanishApple()
    {
        animator.SetTrigger("HitGround");
        yield return new WaitForSeconds(disvanishTimeAnim);
        destroyingObject(this.gameObject);
    }

    private void destroyingObject(GameObject destruido)
    {
        Destroy(destruido);
    }
}
