/*
 * Walks the enemy toward LevelManager.Instance.LevelCenter each frame until it is within a stop
 * distance. It then places the enemy on the circle of that radius, disables itself and enables
 * Zombie2Attack. The stop distance is rebuilt every frame from savedStopDistance and is one unit
 * shorter when the z rotation is at most 100 or at least 260 degrees.
 */
using UnityEngine;
using Gameplay;

public class Zombie2Movement : EnemyMovement
{
	private float zRotation;
	private float targetRotation;
	private float savedStopDistance = Defaults.ARRIVE_MIN_DISTANCE;
	private float currentStopDistance = Defaults.ARRIVE_MIN_DISTANCE;
	private Vector2 myPos = Vector2.zero;

	protected override void Start () 
	{
	    base.Start();
	}
	
	private void OnEnable()
	{
	    if(animatedSprite == null)
	    {
	        animatedSprite = GetComponent<tk2dAnimatedSprite>();
	    }
	    if(animatedSprite.CurrentClip == null || !animatedSprite.CurrentClip.name.Equals("Zombie2Walk"))
	    {
	        animatedSprite.Play("Zombie2Walk");
	    }
	    animatedSprite.Resume();
	    
	    tBase = Localizer.RandomUtil.Range(0.3f, 0.5f);
	}
	
	private void OnDisable()
	{
	    animatedSprite.Pause();
	}
	
	private void UpdateStopDistance()
	{
	    myPos.x = transform.position.x;
	    myPos.y = transform.position.y;
	    
	    // Reset from savedStopDistance every frame, so the one-unit reduction never accumulates.
	    currentStopDistance = savedStopDistance;
	    
	    zRotation = transform.rotation.eulerAngles.z;
	    // eulerAngles.z lies in 0 to 360, so a rotation of 45 or 300 shortens the stop distance by
	    // one unit, while 180 keeps the saved value.
	    if(zRotation <= 100 || zRotation >= 260)
	    {
            currentStopDistance -= 1.0f;
	    }
	}
	
	private void Update()
	{
	    Vector2 target= LevelManager.Instance.LevelCenter;
	    Vector2 targetForward = target;
	    
	    UpdateStopDistance();
	    
	    float distToPlayer = Vector2.Distance(target, GetPosition());
	    
	    if(distToPlayer > currentStopDistance)
	    {
	        MoveStep(targetForward);
	        AvoidProximityNodes();
	        // Atan2 takes x before y, so the angle counts from straight up: a target directly to
	        // the right gives 90, which turns into a z rotation of 270 because the axis is
	        // Vector3.back.
	        targetRotation = Mathf.Atan2(targetForward.x - transform.position.x, targetForward.y - transform.position.y) * Mathf.Rad2Deg;
	        transform.rotation = Quaternion.AngleAxis(targetRotation,Vector3.back);
	    }
	    else
	    {
            // Snaps the wander point onto the circle of radius currentStopDistance around the target,
            // on the side the zombie approached from.
            Vector2 dir = GetPosition() - target;
	        dir.Normalize();
	        dir *= currentStopDistance;
	        MoveToPosition(target + dir);
	        
	        // Once disabled, this Update stops running and Zombie2Attack drives the enemy from
	        // here on.
	        enabled = false;
	        GetComponent<Zombie2Attack>().enabled = true;
	    }
	}
	
	private void MoveStep(Vector2 target)
	{
	    Vector2 step = GetOffsetToDestiny(target);
	    Vector2 dir = step * Time.deltaTime;
	    Move(dir, speed);
	    ApplyVelocity();
	        
	    // Normalized after the move, so lastDirection holds only the heading, not the frame step.
	    dir.Normalize();
	    lastDirection = dir;
	}
}
