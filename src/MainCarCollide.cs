/*
 * Lowers the shared GameController health when this car's collider hits something, and plays a
 * matching sound. Each accepted collision can subtract two amounts: one chosen by the car's own
 * speed in miles per hour, one by the collision's relative speed. After a hit, further collisions
 * are ignored until FixedUpdate has counted more than period seconds.
 */
using UnityEngine;

public class MainCarCollide : MonoBehaviour
{
    /// <summary>
    /// Supplies the health value lowered here and the gameOver flag that blocks all damage.
    /// </summary>
    public GameController gc;
    public Rigidbody mainCar;
    public AudioSource soundEffect;
    public AudioClip clipScratch;
    public AudioClip clipLowCrash;
    public AudioClip clipBigCrash;
    /// <summary>
    /// Played instead of a crash clip whenever a hit would take health below 0.
    /// </summary>
    public AudioClip clipGameOver;      // set health to 0%
    /// <summary>
    /// Seconds since the last accepted hit; it grows only while allowedToCrashAgain is false and
    /// resets to 0 once it passes period.
    /// </summary>
    private float counter;
    private bool allowedToCrashAgain = true;
    private float period = 1f;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void FixedUpdate()
    {
        if (!allowedToCrashAgain)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the cooldown runs in
            // physics time.
            counter += Time.deltaTime;
            if (counter > period)
            {
                counter = 0f;
                allowedToCrashAgain = true;
            }
        }
        // Puts the car body back at a fixed offset and rotation under its parent every physics
        // step, so local movement from collisions does not carry into the next step.
        this.transform.localPosition = new Vector3(0f, 0.6267f, 0f);
        this.transform.localRotation = new Quaternion(0f, -180f, 0f, 0f);
    }

    private void OnCollisionEnter(Collision col)
    {
        // Damage needs all three: the cooldown has ended, the other object's name lacks
        // Park_Sidewalk_Double, and the game is not over; contacts that fail any test neither cost
        // health nor start the cooldown.
        if (allowedToCrashAgain && !col.gameObject.name.Contains("Park_Sidewalk_Double") && !gc.gameOver) {
            float mainCarMPH = mainCar.velocity.magnitude;
            // Converts metres per second to miles per hour; 60 m/s becomes about 134.2 mph, which
            // lands in the over-125 tier.
            mainCarMPH *= 2.2369363f;

            // Tiers are tested from the top down and only the first match applies: over 150 costs
            // 90, over 125 costs 50, over 100 costs 25, over 80 costs 20, over 50 costs 12, over
            // 25 costs 8, over 8 costs 4.
            if (mainCarMPH > 150f)
            {
                // A hit that would make health negative clamps it to 0 and plays the game-over
                // clip; landing exactly on 0 takes the else path instead.
                if (gc.health - 90f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 90f;
                    soundEffect.clip = clipBigCrash;
                    soundEffect.Play();
                }
            }
            else if (mainCarMPH > 125f)
            {
                if (gc.health - 50f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 50f;
                    soundEffect.clip = clipBigCrash;
                    soundEffect.Play();
                }
            }
            else if (mainCarMPH > 100f)
            {
                if (gc.health - 25f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 25f;
                    soundEffect.clip = clipBigCrash;
                    soundEffect.Play();
                }
            }
            else if (mainCarMPH > 80f)
            {
                if (gc.health - 20f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 20f;
                    soundEffect.clip = clipBigCrash;
                    soundEffect.Play();
                }
            }
            else if (mainCarMPH > 50f)
            {
                if (gc.health - 12f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 12f;
                    soundEffect.clip = clipLowCrash;
                    soundEffect.Play();
                }
            }
            else if (mainCarMPH > 25f)
            {
                if (gc.health - 8f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 8f;
                    soundEffect.clip = clipLowCrash;
                    soundEffect.Play();
                }
            }
            else if (mainCarMPH > 8f)
            {
                if (gc.health - 4f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 4f;
                    soundEffect.clip = clipScratch;
                    soundEffect.Play();
                }
            }

            // keep health from dropping below 0
            if (col.relativeVelocity.magnitude > 120f)
            {
                // This tier is checked independently, so one collision can pay twice: at 60 m/s
                // with a relative speed of 50, health drops by 50 and then 20. Playing again
                // restarts the source, so this tier's clip replaces the earlier one.
                if (gc.health - 80f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 80f;
                    soundEffect.clip = clipBigCrash;
                    soundEffect.Play();
                }
            }
            else if (col.relativeVelocity.magnitude > 90f)
            {
                if (gc.health - 50f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 50f;
                    soundEffect.clip = clipBigCrash;
                    soundEffect.Play();
                }
            }
            else if (col.relativeVelocity.magnitude > 45f)
            {
                if (gc.health - 20f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 20f;
                    soundEffect.clip = clipBigCrash;
                    soundEffect.Play();
                }
            }
            else if (col.relativeVelocity.magnitude > 5f)
            {
                if (gc.health - 4f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 4f;
                    soundEffect.clip = clipLowCrash;
                    soundEffect.Play();
                }
            }
            else if (col.relativeVelocity.magnitude == 0f && mainCarMPH > 5f)
            {
                // Only an exactly zero relative speed with the car above 5 mph reaches here;
                // relative speeds between 0 and 5 cost nothing.
                if (gc.health - 5f < 0f)
                {
                    gc.health = 0f;
                    soundEffect.clip = clipGameOver;
                    soundEffect.Play();
                }
                else
                {
                    gc.health -= 5f;
                    soundEffect.clip = clipScratch;
                    soundEffect.Play();
                }
            }

            // Set even when no tier matched, so every collision that passed the gates starts the
            // cooldown.
            allowedToCrashAgain = false;
        }
    }
}
