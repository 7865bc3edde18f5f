/*
 * Sets Rigidbody2D velocity from raw axis input each frame and sets the Run animator flag while
 * any axis is non-zero.
 */
using UnityEngine;

public class player : MonoBehaviour
{
    public float MoveSpeed;
    private Rigidbody2D rb;
    public Animator animator;
    private float Vertical;
    private float Horizontal;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Horizontal = Input.GetAxisRaw("Horizontal");
        Vertical = Input.GetAxisRaw("Vertical");
        anim();
        // Normalising keeps diagonal speed at MoveSpeed; the win and lose paths set MoveSpeed to 0
        // to freeze the player.
        rb.velocity = new Vector2(Horizontal, Vertical).normalized * MoveSpeed;
    }
    void anim()
    {
        if (Horizontal != 0 || Vertical != 0)
        {
            animator.SetBool("Run", true);
        }
        else
        {
            animator.SetBool("Run", false);
        }
    }
}
