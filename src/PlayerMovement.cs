/*
 * Samples raw axis input in Update and moves the Rigidbody2D in FixedUpdate at moveSpeed units per
 * second, so physics stays on fixed steps. The input vector is not normalized: a diagonal (1,1) at
 * speed 5 covers about 7.07 units per second. While moving, a random footstep plays every
 * moveSoundTime seconds and the sprite flips when horizontal direction changes. A
 * "PlayerReachedExit" event freezes both input and movement.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody2D Rb;
    public Animator anim;
    public float moveSpeed = 5f;
    public float moveSoundTime = 1f;

    private bool moving;
    private bool playingSound = false;
    private bool canMove = true;
    private float movementSoundTimer = 0;
    /// <summary>
    /// Both directions start at 1, so the first flip happens on the first leftward input.
    /// </summary>
    private int movingDirection = 1;
    private int previousMovingDirection = 1;
    private Sound sound;
    private Vector2 movement;

    private UnityAction playerReachedExitListener;

    void Awake()
    {
        playerReachedExitListener = new UnityAction(OnReachedExit);
    }

    private void OnEnable()
    {
        EventManager.StartListening("PlayerReachedExit", playerReachedExitListener);
    }
    private void OnDisable()
    {
        EventManager.StopListening("PlayerReachedExit", playerReachedExitListener);
    }

    // Update is called once per frame
    void Update()
    {
        if (!canMove)
        {
            return;
        }

        // GetAxisRaw skips input smoothing, so keyboard axes give exactly -1, 0 or 1.
        movement.x = Input.GetAxisRaw("Horizontal");
        movement.y = Input.GetAxisRaw("Vertical");

        moving = movement != Vector2.zero;

        HandleMoveSounds();
    }

    void FixedUpdate()
    {
        if (!canMove)
        {
            return;
        }
        Rb.MovePosition(Rb.position + movement * moveSpeed * Time.fixedDeltaTime);
    }

    /// <summary>
    /// Nothing shown sets canMove back to true. FixedUpdate returns early, so the last movement
    /// vector is not applied again.
    /// </summary>
    private void OnReachedExit()
    {
        canMove = false;
    }

    private void HandleMoveSounds()
    {
        if (moving)
        {
            // The timer rests at 0 when idle, so the first footstep plays on the first moving
            // frame. After that, one plays every moveSoundTime seconds.
            movementSoundTimer -= Time.deltaTime;
            if (movementSoundTimer <= 0)
            {
                movementSoundTimer = moveSoundTime;
                PlaySound();
            }
            // Vertical-only movement keeps the current facing.
            if (movement.x != 0)
            {
                movingDirection = movement.x > 0 ? 1 : -1;
                if (previousMovingDirection != movingDirection)
                {
                    previousMovingDirection = movingDirection;
                    Vector3 newScale = transform.localScale;
                    // Negating scale.x mirrors the object and all its children around its pivot.
                    newScale.x *= -1;
                    transform.localScale = newScale;
                }
            }
        }
        else
        {
            if (playingSound)
            {
                StopSound();
            }
            // Resetting to 0 makes the next movement start with a footstep immediately.
            movementSoundTimer = 0;
        }

        anim.SetBool("moving", moving);
        anim.SetFloat("moveSpeed", moveSpeed);
    }

    private void PlaySound()
    {
        // The previous footstep is stopped before the next one starts, so only one footstep source
        // plays at a time.
        if (playingSound)
        {
            StopSound();
        }
        playingSound = true;
        // After GameEnd this returns null; a later StopSound on it logs an error and returns.
        sound = AudioManager.instance.PlayRandomFrom("Footsteps1", "Footsteps2");
    }

    private void StopSound()
    {
        AudioManager.instance.StopSound(sound);
        playingSound = false;
    }
}
