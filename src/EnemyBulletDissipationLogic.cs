/*
 * Restarts the attached particle system whenever the object is enabled, and returns the object to
 * its pool once the particles stop.
 */
using UnityEngine;

public class EnemyBulletDissipationLogic : MonoBehaviour
{
	#region Private
	// Values
	private bool _wasPlaying = false;

	// Components
	ParticleSystem _particleSystem;
	#endregion
	

	#region Unity calls
	void Start () 
	{
		_particleSystem = GetComponent<ParticleSystem>();
	}	

	public void OnEnable()
	{
		// OnEnable can run before Start, so the component is fetched here when it is still unset.
		if (_particleSystem == null)
			_particleSystem = GetComponent<ParticleSystem>();

		_particleSystem.Play();
		_wasPlaying = true;
	}
	
	void Update()
	{
		if (_wasPlaying)
		{
			if (!_particleSystem.isPlaying)
			{
				GetComponent<PoolObject>().ReturnToPool();
				_wasPlaying = false;
			}
		}
	}

	#endregion
}
