using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Ball : MonoBehaviour {


    public float[] ballVel;
    public float[] popPitch;

    Rigidbody2D rb;
    bool ballInPlay;

    //Tirggers the effect upon collision
    bool Triggered;
    bool deTrigger;

    //Create Vector3 and set it to target size x
    private Vector3 TrigSize = new Vector3 (0.5f, 0.5f, 0.5f);
    private float growSpeed = 2.0f;

    GameManager GM;

    // Use this for initialization
    void Awake () {
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();

        //Set the defaut to faslse
        Triggered = false;
        deTrigger = false;
        //We grab a reference to our Rigidbody component ONCE
        rb = GetComponent<Rigidbody2D> ();

        //Layer 8 and 8 ignore collision with each other
        Physics2D.IgnoreLayerCollision (8,8,true);

        //Pitch of audio
        popPitch = new float[4];
        popPitch[0] = 0.8f;
        popPitch[1] = 1.0f;
        popPitch[2] = 1.2f;
        popPitch[3] = 1.4f;
        

        // Init the array
        ballVel = new float[3];
        ballVel[0] = -120.0f;        
        ballVel[1] = 0.0f;
        ballVel[2] = 120.0f;

        // Each axis takes -120, 0 or 120 from ballVel, so a launch is one of a few fixed pushes.
        float posVelX = ballVel[Random.Range(0, ballVel.Length)];
        float posVelY;

        //Calculate an x and y Pos Vel that are not both zero.
        if (posVelX != 0) {
            posVelY = ballVel[Random.Range(0, ballVel.Length)];
        
        }
        else {
            // With no X push, Y is forced to ballVel[0] so the ball never starts at rest.
            posVelY = ballVel[0];
        }
        
        rb.AddForce(new Vector2 (posVelX,posVelY));

        //Random color
        Color col = new Color(Random.Range(0f,1f), Random.Range(0f,1f),Random.Range(0f,1f));
        GetComponent<SpriteRenderer>().color = col;
        
    }

    //To check ball-to-ball collision
    void OnCollisionEnter2D(Collision2D col) {
        // The Triggered check keeps a ball that is already exploding from restarting its own
        // chain.
        if (col.gameObject.tag == "Balls" && !Triggered){
            
            StartCoroutine("ChainHit");
            
        }
    }

    void Update () {
        if (Triggered) {
            // The step is growSpeed * deltaTime, so growth eases toward TrigSize rather than
            // jumping to it.
            if (transform.localScale.x < TrigSize.x) {
                transform.localScale = Vector3.Slerp(transform.localScale, TrigSize, growSpeed * Time.deltaTime);
            }            
        }

        if (deTrigger) {
            if (transform.localScale.x > 0) {
                // Shrinks four times faster than the explosion grew.
                transform.localScale = Vector3.Slerp(transform.localScale, Vector3.zero, growSpeed * 4 * Time.deltaTime);
            }    

        }
    }
    
    public IEnumerator ChainHit() {
        AudioSource asPop = gameObject.GetComponent<AudioSource>();
        asPop.pitch = popPitch[Random.Range(0, popPitch.Length)];

        asPop.Play();

        Triggered = true;
        // Each increment is undone after the wait; GameManager decides the round once ActiveBalls
        // falls back to zero.
        GM.ActiveBalls += 1;
        GM.CurrentBalls += 1;
        //Turn the ball into an explosion transparency
        Color newCol = GetComponent<SpriteRenderer>().color;
        newCol.a = 0.5f;
        GetComponent<SpriteRenderer>().color = newCol;

        //Set layer to reduce further ball.
        gameObject.layer = 9;

        //Disable physics

        rb.isKinematic = true;

        //Slowly disable the explosion after in seconds
        yield return new WaitForSeconds(1.2f);

        GM.ActiveBalls -= 1;
        Triggered = false;
        deTrigger = true;

        // With the collider off, this ball can no longer set off others.
        GetComponent<CircleCollider2D>().enabled = false;
    }
}
