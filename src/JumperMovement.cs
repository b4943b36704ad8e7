using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gameplay;

/// <summary>
/// The jumper's movement.
/// </summary>
public class JumperMovement : EnemyMovement
{
    //static instances of the FSM
    Dictionary<Defaults.JumperStateId, ActorState> states; //for Finite State Machine
    ActorState currentState;

    Defaults.JumperStateId nextState;
    LevelProgress progressTracker;
    bool fixState = false;

    int jumperId = ValueTable.GetInt(5600);
    FXPlayer soundComponent;

    /// <summary>
    /// Wall's side where the jumper is.
    /// </summary>
    Defaults.SpawnMode currentSide = (Defaults.SpawnMode)ValueTable.GetInt(5592);

    /// <summary>
    /// Position to be used.
    /// </summary>
    Vector3 leftStartPoint = Vector3.zero, rightStartPoint = Vector3.zero;

    int currentPoint = ValueTable.GetInt(5596);

    Vector3 jumpDestiny = Vector3.zero;
    float _rotationRange = Defaults.RotationSpeed;

    /// <summary>
    /// Gets or sets the current side.
    /// </summary>
    /// <value>The current side.</value>
    public Defaults.SpawnMode CurrentSide
    {
        get
        {
            return currentSide;
        }
        set
        {
            currentSide = value;
        }
    }

    /// <summary>
    /// Gets or sets the destiny.
    /// </summary>
    /// <value>The destiny.</value>
    public Vector2 Destiny
    {
        get
        {
            return _destinyPosition;
        }
        set
        {
            _destinyPosition = value;
        }
    }

    /// <summary>
    /// Gets the left start point.
    /// </summary>
    /// <value>The left start point.</value>
    public Vector3 LeftStartPoint
    {
        get
        {
            return leftStartPoint;
        }
    }

    /// <summary>
    /// Gets the right start point.
    /// </summary>
    /// <value>The right start point.</value>
    public Vector3 RightStartPoint
    {
        get
        {
            return rightStartPoint;
        }
    }

    /// <summary>
    /// Gets or sets the current point.
    /// </summary>
    /// <value>The current point.</value>
    public int CurrentPoint
    {
        get
        {
            return currentPoint;
        }
        set
        {
            currentPoint = value;
        }
    }

    /// <summary>
    /// Gets or sets the jump destiny.
    /// </summary>
    /// <value>The jump destiny.</value>
    public Vector3 JumpDestiny
    {
        get
        {
            return jumpDestiny;
        }
        set
        {
            jumpDestiny = value;
        }
    }

    /// <summary>
    /// Gets the sound component.
    /// </summary>
    /// <value>The sound component.</value>
    public FXPlayer SoundComponent
    {
        get
        {
            return soundComponent;
        }
    }

    void Awake()
    {
        states = new Dictionary<Defaults.JumperStateId, ActorState>();
        // Dictionary.Add throws on a duplicate key, so these table ids must all differ.
        states.Add((Defaults.JumperStateId)ValueTable.GetInt(5460), new TurnAroundState(gameObject, this));
        states.Add((Defaults.JumperStateId)ValueTable.GetInt(5464), new Jumping(gameObject, this));
        states.Add((Defaults.JumperStateId)ValueTable.GetInt(5468), new IdleState());
        states.Add((Defaults.JumperStateId)ValueTable.GetInt(5472), new JumpTargetState(gameObject, this));
        states.Add((Defaults.JumperStateId)ValueTable.GetInt(5476), new ShootingState(gameObject, this));
        states.Add((Defaults.JumperStateId)ValueTable.GetInt(5480), new WaitAnimationState(gameObject, this));

        currentState = null;
    }

    protected override void Start()
    {
        base.Start();
        progressTracker = LevelManager.Instance.ProgressTracker;
        // The instance id replaces the table default; Slide removes the jumper by this id.
        jumperId = gameObject.GetInstanceID();
        soundComponent = GetComponent<FXPlayer>();
        CalculateSidePositions();
    }

    void OnEnable()
    {
        if (animatedSprite == null)
        {
            animatedSprite = GetComponent<tk2dAnimatedSprite>();
        }

        // A null state means first enable or after ResetState: the jump clip is forced and the
        // start state chosen; otherwise the animation paused in OnDisable just resumes.
        if (currentState == null)
        {
            // CurrentClip is checked for null before its name is read.
            if (animatedSprite.CurrentClip == null ||
                !animatedSprite.CurrentClip.name.Equals(StringTable.GetString(6547)))
            {
                animatedSprite.Play(StringTable.GetString(6547));
            }
            animatedSprite.Resume();
            // The indexer throws KeyNotFoundException unless this id is one of the keys added in
            // Awake.
            currentState = states[(Defaults.JumperStateId)ValueTable.GetInt(5484)];
        }
        else
        {
            animatedSprite.Resume();
        }
    }

    void OnDisable()
    {
        animatedSprite.Pause();
        fixState = ValueTable.GetInt(5488) != 0;
    }

    void Update()
    {
        if (!fixState)
        {
            // Enter runs here only while fixState is false and the state's context matches the
            // table value.
            if ((int)currentState.GetContext() == ValueTable.GetInt(5492))
            {
                currentState.Enter();
                fixState = ValueTable.GetInt(5496) != 0;
            }
        }

        currentState.Exit();

        //verifyies if state change
        if (currentState.TryTransition(ref nextState))
        {
            TrySwitchState(nextState);
        }
    }

    /// <summary>
    /// Moves toward the destiny by speed.
    /// </summary>
    public void MoveTowardDestiny()
    {
        direction = GetOffsetToDestiny(_destinyPosition);
        movement = direction * Time.deltaTime;
        Move(movement, speed);
        ApplyVelocity();
        // Stored as a unit direction; the frame's distance is dropped.
        movement.Normalize();
        lastDirection = movement;
    }

    /// <summary>
    /// Calculates the velocity toward.
    /// </summary>
    /// <returns>The velocity toward.</returns>
    protected override Vector2 GetOffsetToDestiny(Vector2 _destiny)
    {
        // At the destination itself, Normalize yields zero rather than NaN. Destination (3,4) from
        // the origin with speed 2 gives (1.2,1.6).
        Vector2 position = _destiny - GetCurrentPosition();
        position.Normalize();
        position *= speed;
        return position;
    }

    /// <summary>
    /// Makes a rotation to a destiny.
    /// </summary>
    /// <param name="_destiny">_destiny.</param>
    public bool RotateTowardPoint(Vector2 _destiny)
    {
        float currentRotation = transform.rotation.eulerAngles.z;
        // Atan2 gets the x offset first, so the angle is measured from the +Y axis toward +X, then
        // scaled by a table factor.
        float angle = Mathf.Atan2(_destiny.x - transform.localPosition.x,
                        _destiny.y - transform.localPosition.y) * ValueTable.GetFloat(5500);

        //the rotation numbers
        float mod = (angle + currentRotation + ValueTable.GetFloat(5504)) % ValueTable.GetFloat(5508);
        if (mod >= ValueTable.GetFloat(5512) && mod < ValueTable.GetFloat(5516) ||
            mod > ValueTable.GetFloat(5520) && mod <= ValueTable.GetFloat(5524))
        {
            //fulfilled cause the range is small enough
            return ValueTable.GetInt(5528) != 0;
        }

        if (mod > ValueTable.GetFloat(5532))
        {
            mod -= ValueTable.GetFloat(5536);
        }

        // Clamps the step to the remaining offset so the turn never overshoots; e.g.
        // _rotationRange 180 at deltaTime 0.02 allows at most 3.6 per frame.
        float finalRotation = Mathf.Min(Mathf.Abs(mod), _rotationRange * Time.deltaTime);

        // The sign is restored after Min on the absolute value, so direction follows mod while the
        // size stays clamped.
        if (mod < ValueTable.GetFloat(5540))
        {
            finalRotation *= ValueTable.GetFloat(5544);
        }

        // Rotating about Vector3.back, a positive finalRotation lowers the z euler angle.
        transform.Rotate(Vector3.back * finalRotation);

        return ValueTable.GetInt(5548) != 0;
    }

    /// <summary>
    /// Calculates the wall's positions by the lenght.
    /// </summary>
    void CalculateSidePositions()
    {
        leftStartPoint = (Vector3)LevelManager.Instance.LevelCenter + Vector3.left * ValueTable.GetFloat(5552); //values for start positions after rotation's done
        rightStartPoint = (Vector3)LevelManager.Instance.LevelCenter + Vector3.right * ValueTable.GetFloat(5556);
    }

    /// <summary>
    /// Gets the XY position.
    /// </summary>
    /// <returns>The XY position.</returns>
    public Vector2 GetCurrentPosition()
    {
        // Vector2 is a struct, so callers get a copy and don't share localPosition2D.
        localPosition2D.x = transform.localPosition.x;
        localPosition2D.y = transform.localPosition.y;
        return localPosition2D;
    }

    /// <summary>
    /// Restarts all states values.
    /// </summary>
    public void ResetState()
    {
        // With currentState null, the next OnEnable replays the jump clip and picks the start
        // state.
        currentState = null;
        currentSide = (Defaults.SpawnMode)ValueTable.GetInt(5560);
        currentPoint = ValueTable.GetInt(5564);
        nextState = (Defaults.JumperStateId)ValueTable.GetInt(5568);
    }

    /// <summary>
    /// Slides to a position, calls a coroutine to it.
    /// </summary>
    /// <param name="targetPosition">Target position.</param>
    /// <param name="slideDuration">Slide duration.</param>
    public void SlideTo(Vector3 targetPosition, float slideDuration)
    {
        StartCoroutine(Slide(targetPosition, slideDuration));
    }

    IEnumerator Slide(Vector3 targetPosition, float slideDuration)
    {
        // The jumper is taken off its landing point by id and by object before the move; Crossed
        // adds it back by object only.
        progressTracker.RemoveJumper(jumperId);
        progressTracker.RemoveJumper(gameObject);
        // Waits for the tween to finish before Crossed runs; deactivating the GameObject stops the
        // coroutine, so Crossed is then skipped.
        yield return StartCoroutine(Tweener.MoveTo(gameObject, ValueTable.GetInt(75342) != 0, targetPosition,
                slideDuration, (EaseType)ValueTable.GetInt(75346), ValueTable.GetFloat(75350),
                ValueTable.GetInt(75354) != 0));

        Crossed();
    }

    /// <summary>
    /// Paints the sprite, to know the new side.
    /// </summary>
    void Crossed()
    {
        // Stop before Play makes the clip start over even when it is already the current one.
        animatedSprite.Stop();
        animatedSprite.Play(StringTable.GetString(6547));
        animatedSprite.Resume();

        // Moves the world position, unlike the local positions used elsewhere.
        transform.position += Vector3.forward * ValueTable.GetFloat(5572);

        progressTracker.PlaySFX(_sfxId);
        progressTracker.AddJumper(gameObject);

        if ((int)currentState.GetContext() == ValueTable.GetInt(5576))
        {
            currentState.Tick();
        }
    }

    /// <summary>
    /// Plays the jumping animation again when an animation finishes.
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    /// <param name="framePosition">Frame position.</param>
    void Crossed(tk2dAnimatedSprite sprite, int framePosition)
    {
        animatedSprite.Play(StringTable.GetString(6547));
        animatedSprite.Resume();

        progressTracker.PlaySFX(_sfxId);
        progressTracker.AddJumper(gameObject);

        if ((int)currentState.GetContext() == ValueTable.GetInt(5580))
        {
            currentState.Tick();
        }
    }

    /// <summary>
    /// Sets the state, verifying if it changed.
    /// </summary>
    /// <returns><c>true</c>, if state was set, <c>false</c> otherwise.</returns>
    /// <param name="newState">New state.</param>
    public bool TrySwitchState(Defaults.JumperStateId newState)
    {
        bool result = ValueTable.GetInt(5584) != 0;
        
        // Unknown ids leave currentState unchanged and return the table default.
        if (states.ContainsKey(newState))
        {
            if (currentState != null)
            {
                // Lets the outgoing state write into nextState before it is replaced.
                currentState.TryTransition(ref nextState);
            }
            
            currentState = states[newState];
            currentState.Enter();
            result = ValueTable.GetInt(5588) != 0;
        }

        return result;
    }
}
