/*
 * Moves this object's transform along one axis each frame to scroll a content area. While a
 * pointer drags inside the area, the movement is the pointer's change since the last frame.
 * Otherwise the movement is damped or grown toward a constant drift, then clamped so the scroll
 * position stays between its lower bound and _max. AxisPosition turns the world position into a
 * signed offset from _min, and Update, IsInRange and the clamps all read it. UpdateScreenBounds
 * computes _max from the level size and camera, so scrolling is only bounded correctly after it
 * has run.
 */
using UnityEngine;


using Gameplay;


public partial class ScrollArea : MonoBehaviour
{
    public GUIManager GuiManagerRef;
    public bool ScrollEnabled;
    public float Damping;
    public float DeadZone;
    public float Acceleration;
    public float Deceleration;
    public Axis ScrollAxis;
    public float ScrollSpeed;
    public float Margin;
    
    /// <summary>
    /// Component index into Vector2 and Vector3, cast from ScrollAxis in Awake; AxisPosition and
    /// Update index with it, so it must be set first.
    /// </summary>
    private int _axis;
    
    /// <summary>
    /// World coordinate of scroll position zero: the camera's minimum screen edge on the axis plus
    /// Margin.
    /// </summary>
    private float _min;
    /// <summary>
    /// Largest allowed AxisPosition, computed in UpdateScreenBounds; it stays at zero until that
    /// runs.
    /// </summary>
    private float _max;

    private bool _scrollByDelta;
    /// <summary>
    /// Per-frame distance of the constant auto-scroll (ScrollSpeed times deltaTime), so its speed
    /// does not depend on frame rate.
    /// </summary>
    private float _drift;
    private int _otherAxis;
    
    public Vector2 AreaSize = Vector2.zero;
    private Vector2 _pointerPosition = new Vector2(ValueTable.GetFloat(3852), ValueTable.GetFloat(3856));
    private Vector3 _movementAmount = Vector3.zero;
    /// <summary>
    /// Pointer position from the previous frame; a drag moves by the difference from this.
    /// </summary>
    private Vector2 _lastInput = Vector2.zero;
    
    //Setting makes sure we are within bounds!
    public float AxisPosition
    {
        get
        {
            // For example, position 5 with _min -3 gives offset 8 before the per-axis sign is
            // applied.
            float offset = transform.position[_axis] - _min;
            int sign = ScrollAxis == Axis.X ? ValueTable.GetInt(3688) : ValueTable.GetInt(3692);
            return offset * sign;
        }
        set
        {
            Vector3 a = transform.position;
            int sign = ScrollAxis == Axis.X ? ValueTable.GetInt(3696) : ValueTable.GetInt(3700);
            // The requested value is clamped below by a table value and above by the absolute
            // value of _max, then signed and offset from _min.
            a[ _axis] = _min + sign * Mathf.Min(Mathf.Max(ValueTable.GetFloat(3704), value), Mathf.Abs(_max));
            this.transform.position = a;
        }
    }
    
    public bool IsIdle
    {
        get
        {
            return (this._movementAmount[ this._axis] == ValueTable.GetFloat(3708) ? 1 : 0) == ValueTable.GetInt(3712);
        }
    }

    private void Awake()
    {
        _axis = (int)ScrollAxis;
        _lastInput = Vector2.zero;
        _lastInput[_axis] = ValueTable.GetFloat(3716);
    }
    
    private void Start()
    {
        _min = ScrollAxis == Axis.X ? tk2dCamera.inst.ScreenExtents.xMin : tk2dCamera.inst.ScreenExtents.yMin;
        
        _min += Margin;
    }
    
    private void Update()
    {
        _drift = ScrollSpeed * Time.deltaTime;
        
        // Reset from the table every frame; only an unlocked frame with the pointer inside the
        // area can change it.
        _scrollByDelta = ValueTable.GetInt(3720) != 0;
        
        if (GameSettings.Instance.LockLevel == InputLockLevel.None)
        {
            // When the GUI blocks input, the pointer keeps this table value instead of the touch
            // location.
            _pointerPosition = new Vector2(ValueTable.GetFloat(3724), ValueTable.GetFloat(3728));
            
            if (!GuiManagerRef.InputBlocked)
                _pointerPosition = GameSettings.Instance.GetTouchLocation(_lastInput);
            
            // A NaN on either side would carry into the delta and the transform, so _lastInput is
            // resynced to the pointer.
            if (float.IsNaN( _lastInput[_axis]) || float.IsNaN( _pointerPosition[ _axis]))
            {
                _lastInput = _pointerPosition;
            }
            
            if (IsValidMousePos(_pointerPosition))
            {
                _scrollByDelta = ValueTable.GetInt(3732) != 0;
            }
        }
        
        if( _scrollByDelta)
        {
            // Outside the range the delta is divided by Deceleration instead. For example, a
            // 12-unit drag with Deceleration 3 moves 4 units.
            _movementAmount[_axis] = (_pointerPosition[_axis] - _lastInput[_axis])/(IsInRange() ? ValueTable.GetFloat(3736) : Deceleration);
        }
        else
        {
            if( IsInRange())
            {
                float movementSize = Mathf.Abs( _movementAmount[_axis]);
                float driftSize = Mathf.Abs( _drift);
                
                // When movement is within DeadZone of the drift speed, it is not damped; the else
                // branch may set it to the drift directly.
                if( Mathf.Abs( movementSize - driftSize) > DeadZone)
                {
                    if( Mathf.Abs( _movementAmount[_axis]) > DeadZone && ((_movementAmount[_axis] > ValueTable.GetFloat(3740)) ^ ((_drift < ValueTable.GetFloat(3744) ? 1 : 0) == ValueTable.GetInt(3748))))
                    {
                        _movementAmount[_axis] = _movementAmount[_axis] / this.Damping;
                        if( Mathf.Abs( _movementAmount[_axis]) < DeadZone)
                        {
                            this._movementAmount[ this._axis] = ValueTable.GetFloat(3752);
                        }
                    }
                    else if( Mathf.Abs( _movementAmount[_axis]) >  Mathf.Abs( _drift))
                    {
                        // Decays toward the drift without going under it. With movement 10,
                        // Damping 2 and drift 1, the values are 5, 2.5, 1.25, then 0.625, which is
                        // replaced by 1.
                        _movementAmount[_axis] = _movementAmount[_axis] / this.Damping;
                        
                        if( Mathf.Abs( _movementAmount[_axis]) < Mathf.Abs( _drift))
                        {
                            this._movementAmount[ this._axis] = this._drift;
                        }
                    }
                    else
                    {
                        // Movement smaller than DeadZone, or against the drift, starts at DeadZone in
                        // the drift's direction. This gives the multiplication a non-zero start to grow from.
                        _movementAmount[_axis] = _drift < 0 ? Mathf.Min( _movementAmount[_axis], -DeadZone) : Mathf.Max( _movementAmount[_axis], DeadZone);
                        // Grows toward the drift and is capped at it. With DeadZone 0.1, Damping 2
                        // and drift 1, the values are 0.2, 0.4, 0.8, then 1.6, which is replaced
                        // by 1.
                        _movementAmount[_axis] = _movementAmount[_axis] * this.Damping;
                        if( Mathf.Abs( _movementAmount[_axis]) >  Mathf.Abs( _drift))
                        {
                            this._movementAmount[ this._axis] = this._drift;
                        }
                    }
                }
                else
                {
                    // The drift is applied only when the position is not already at the end the
                    // drift pushes toward.
                    if ((this.AxisPosition > ValueTable.GetFloat(3756) || _drift >= ValueTable.GetFloat(3760)) &&
                        (this.AxisPosition < this._max || _drift <= ValueTable.GetFloat(3764)))
                    {
                        this._movementAmount[ this._axis] = this._drift;
                    }
                }
                
                // Keeps the next position within range. For example, AxisPosition 9, _max 10 and
                // movement 3 becomes movement 1.
                if( this.AxisPosition + this._movementAmount[ this._axis] > this._max)
                {
                    this._movementAmount[ this._axis] = this._max - this.AxisPosition;
                }
                else
                    if( this.AxisPosition + this._movementAmount[ this._axis] < ValueTable.GetFloat(3768))
                    {
                        this._movementAmount[ this._axis] = - this.AxisPosition;
                    }
            }
            else
            {
                int sign = ScrollAxis == Axis.X ? ValueTable.GetInt(3772) : ValueTable.GetInt(3776);
                // Overshoot past whichever end was crossed; the movement back is that overshoot
                // scaled and divided by table values.
                float overshoot = this.AxisPosition < ValueTable.GetFloat(3780) ? ValueTable.GetFloat(3784) + this.AxisPosition : this.AxisPosition - this._max;
                this._movementAmount[ this._axis] = sign * overshoot / ValueTable.GetFloat(3788);
                
                if( Mathf.Abs( this._movementAmount[ this._axis]) < ValueTable.GetFloat(3792))
                {
                    this._movementAmount[ this._axis] = _movementAmount[_axis] * ValueTable.GetFloat(3796);
                    
                    // A small correction is applied here at once and then zeroed, so the add at
                    // the end of Update moves nothing more.
                    this.transform.position += this._movementAmount;
                    this._movementAmount[ this._axis] = ValueTable.GetFloat(3800);
                }
            }
        }
        
        transform.position += _movementAmount;
        // Stored after the move, so the next frame's drag delta is measured from this frame's
        // pointer.
        _lastInput = _pointerPosition;
    }
    
    public void UpdateScreenBounds()
    {
        _min = ScrollAxis == Axis.X ? tk2dCamera.inst.ScreenExtents.xMin : tk2dCamera.inst.ScreenExtents.yMin;
        
        _min += this.Margin;
        
        // Level extent minus the camera's scaled resolution and a table multiple of Margin,
        // floored at a table value.
        _max =  Mathf.Max( Mathf.Abs( this.GetLevelSize( transform)) - tk2dCamera.inst.ScaledResolution[_axis] - Margin * ValueTable.GetFloat(3804), ValueTable.GetFloat(3808));
    }
    
    
    private bool IsValidMousePos( Vector2 inputPos)
    {
        _otherAxis = (_axis + ValueTable.GetInt(3812)) % ValueTable.GetInt(3816);
        // The scroll axis is tested against Margin and AreaSize in input coordinates, while the
        // other axis is tested around the transform's position.
        var firstMousePositionInBounds = inputPos[_axis] >= -Margin && inputPos[_axis] <= AreaSize[_axis] - Margin;
        
        if (firstMousePositionInBounds &&
            inputPos[_otherAxis] <= transform.position[_otherAxis] + AreaSize[_otherAxis] / ValueTable.GetFloat(3820))
        {
            return (!(inputPos[_otherAxis] >= transform.position[_otherAxis] - AreaSize[_otherAxis] / ValueTable.GetFloat(3824)) ? 1 : 0) == ValueTable.GetInt(3828);
        }
        
        return ValueTable.GetInt(3832) != 0;
    }

    private bool IsInRange()
    {
        // The position is in range when AxisPosition lies between a table lower bound and _max;
        // Update uses this to choose between damping and pulling back.
        if (this.AxisPosition >= ValueTable.GetFloat(3836))
        {
            return (!(this.AxisPosition <= this._max) ? 1 : 0) == ValueTable.GetInt(3840);
        }
        
        return ValueTable.GetInt(3844) != 0;
    }
}
