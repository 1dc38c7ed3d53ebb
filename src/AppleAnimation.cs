using UnityEngine;

public class AppleAnimation : MonoBehaviour {
    private AudioManager audios2D;

    private Rigidbody2D rb;
    
    public bool apareci_Ahora_Brillo = true;
    public bool isFalling = false; // verifica si la manzana se esta cayiendo
    
    public Animator animator;
    public float applebrillitoTime = 1f;

    # pragma warning disable
        private float appleLifeTime;
    # pragma warning restore

    // Start is called before the first frame update
    void Start(){
        // The animator field must be assigned in the inspector, or this throws.
        animator = animator.GetComponent<Animator>();
        audios2D = FindObjectOfType<AudioManager>();
        audios2D.Play("New_Apple");
        rb = GetComponent<Rigidbody2D>();
        // Kinematic, so the apple hangs in place while it glows.
        rb.bodyType = RigidbodyType2D.Kinematic;
        appleLifeTime = 0f;
    }

    // Update is called once per frame
    private void Update(){
        // Segun la velocidad de la manzana, se determinara si la manzana esta cayendo o no.

        // controla el tiempo en la pantalla del efecto de brillo de la manzana.
        if(appleLifeTime > applebrillitoTime && apareci_Ahora_Brillo) {
            // After applebrillitoTime seconds the apple becomes Dynamic and gravity drops it.
            rb.bodyType = RigidbodyType2D.Dynamic;
            apareci_Ahora_Brillo = false;
        }

        // controla si la manzana esta cayendo o no. 
        if(rb.velocity.y < -0.01f && !isFalling) {
            isFalling = true;
        } else if(rb.velocity.y >= 0) {
            isFalling = false;
        }

        appleLifeTime += Time.deltaTime;

        // Mientras la manzana siga en la caida, el booleano se mantendra en verdadero.
        // Si la manzana ya toco el suelo, lo cambiara a false.
        animator.SetBool("IsFalling", isFalling);
        // Mientras la manzana no haya brillo, el booleano se mantendra en falso.
        animator.SetBool("Apple_Brillito", apareci_Ahora_Brillo);
    }

}
