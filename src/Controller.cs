/*
 * Turns the joy_x and start_jump values that other components write into body velocity each frame.
 * Trigger contacts are sorted by layer mask: ground refills jumps and clears the jump animation,
 * kill layers freeze the body and report death, and end layers stop it and report a win.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Animator))]
public class Controller : MonoBehaviour {

    public bool onground = false;

    public float maxv=10f;

    public float jump_vy = 5;

    public LayerMask groundlayers;
    public LayerMask killLayers;
    public LayerMask endLayers;

    private Rigidbody2D body;

    private GameAudio audio;

    private LevelLogic level;

    private Animator anim;


    public float joy_x = 0;
    public bool start_jump = false;

    public bool dead = false;

    public int max_jumps = 1;

    public int jumps_remaining = 0;
    // Use this for initialization
    void Start()
    {
        audio = GameAudio.Instance();
        level = LevelLogic.Instance();

        body = GetComponent<Rigidbody2D>();
        dead = false;
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (dead) return;
        Vector2 currv=body.velocity;
        float vx = joy_x * maxv;

        float vy = currv.y;
        // Touching ground always allows a jump, even with jumps_remaining at 0. Jumps are refilled
        // only on entering ground, so with max_jumps 1, walking off a ledge still leaves one air
        // jump.
        if (onground || jumps_remaining>0) {
            if (start_jump) {
                jumps_remaining--;
                vy = jump_vy;
                audio.PlayJump();
            }
        }


        // When vx is zero the sprite keeps its last facing; otherwise the sign of vx mirrors it
        // through the x scale.
        if (vx > 0)
        {
            this.transform.localScale = new Vector2(1, 1);
        }
        else if (vx < 0)
        {
            this.transform.localScale = new Vector2(-1, 1);
        }

        body.velocity = new Vector2(vx, vy);
    }

    void Death()
    {
        dead = true;
        body.velocity = new Vector2(0, 0);
        // Turning gravity off keeps the frozen body in place, since Update returns early once dead
        // is set.
        body.gravityScale = 0;

        level.PlayerDied();
        anim.SetTrigger("die");
        anim.SetBool("jump", false);


    }
    void Win()
    {
        body.velocity = new Vector2(0, 0);
        level.PlayerWin();
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        int layer = col.gameObject.layer;
        // For layer 8 this tests bit 1<<8 = 256 against the mask, and a nonzero result means that
        // layer is selected.
        if ((1 << layer & groundlayers.value)!=0)  {
            onground = true;
            anim.SetBool("jump", false);
            jumps_remaining = max_jumps;
        }

        if ((1 << layer &  killLayers.value)!=0)
        {
            Death();
        }
        if ((1 << layer & endLayers.value)!=0)
        {
            Win();
        }

    }

     public void OnTriggerExit2D(Collider2D col)
    {
        int layer = col.gameObject.layer;
         if ((1 << layer &  groundlayers.value)!=0)
        {
           onground = false;
           anim.SetBool("jump", true);
        }
    }
}
