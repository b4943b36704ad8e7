/*
 * Drives enemy spawning for one level object: each frame, while spawning is neither stopped nor
 * disabled and the WavesManager still has segments, Update starts a SpawnSegment coroutine for the
 * current segment and advances the manager. Each segment spawns its stack count of enemies through
 * SpawnEnemy, which picks a pool label, a position next to a waypoint child and a spawn effect.
 * Start must run first, because it fills the waypoint array and the four FXPlayer references that
 * SpawnEnemy and PlaySpawnFx read. Freeze and Unfreeze gate the two stop/pause setters through
 * m_bFrozen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

public class SpawnZombies : MonoBehaviour {
	private bool						m_bSpawnStopped;
	private bool						m_bFrozen;
	/// <summary>
	/// Indexed directly by the PowerUpTier value passed to ComputeSpawnPosition, so every tier used
	/// by wave data must fall inside this length and inside the range Start fills.
	/// </summary>
	private GameObject[]				m_goWayPoints = new GameObject[ ValueTable.GetInt( 9052 ) ];
	private WavesManager				m_clWavesManager;
	/// <summary>
	/// Read by Update as a gate and rewritten by Reset and at both ends of each SpawnSegment, so
	/// running segments also decide whether new ones may start.
	/// </summary>
	private bool						m_bSpawnEnabled = ValueTable.GetInt( 9056 ) != 0;
	private FXPlayer					m_scRollingStone;
	private FXPlayer					m_scMercury;
	private FXPlayer					m_scDiscoball;
	private FXPlayer					m_scTNT;
	private int							m_nCount;
	/// <summary>
	/// Count of counted kinds that triggers the TNT effect; re-rolled between the two limits below
	/// each time it is reached.
	/// </summary>
	private int							m_nCountAirLimit;
	private int 						m_nCountAirMin_lmt = ValueTable.GetInt( 9060 );
	private int 						m_nCountAirMax_lmt = ValueTable.GetInt( 9064 );
	private float						m_fSpawnDistance = ValueTable.GetFloat( 9068 );
	private float						m_fSpawnSideDistance = ValueTable.GetFloat( 9072 );
	
	private bool						m_bAllowNormalSpawns;
	private bool						m_bAllowAltSpawns;

	private float						m_fTimeToNextSpawnCheck;
	/// <summary>
	/// Lower bound on the delay between spawns within a segment; see SpawnSegment.
	/// </summary>
	private float						m_fTimeBetweenSpawnChecks = BalanceSettings.ReloadTime;
	
	public bool	IsSpawnStopped {
		get { return m_bSpawnStopped; }
	}
	public bool	IsFrozen {
		get { return m_bFrozen; }
	}
	public bool	IsSpawnEnabled {
		get { return m_bSpawnEnabled; }
	}
	public bool	AllowNormalSpawns {
		set { m_bAllowNormalSpawns = value; }
	}
	public bool	AllowAltSpawns {
		set { m_bAllowAltSpawns = value; }
	}

	/////////////////////////////////////////////////////////////////////////////
	void Start() {
		// Init Vars
		m_clWavesManager = GetComponent< WavesManager >();
		// Loop bounds, step and name offset all come from the table; any index it skips stays null
		// and would fail in ComputeSpawnPosition.
		for ( int i = ValueTable.GetInt( 8856 ); i < ValueTable.GetInt( 8868 ); i += ValueTable.GetInt( 8864 ) ) {
			m_goWayPoints[ i ] = transform.FindChild( string.Format( "SpawnArm_{0}", i + ValueTable.GetInt( 8860 ) ) ).gameObject;
		}
		// The effect players live under a "Pool_Center" sibling, so this object needs a parent
		// holding that child.
		GameObject poolCenter =  transform.parent.FindChild("Pool_Center" ).gameObject;
		m_scRollingStone = poolCenter.transform.FindChild( "1_RollingStone").GetComponent< FXPlayer >();
		m_scMercury = poolCenter.transform.FindChild( "2_MercuryBlob").GetComponent< FXPlayer >();
		m_scDiscoball = poolCenter.transform.FindChild( "3_Discoball").GetComponent< FXPlayer >();
		m_scTNT = poolCenter.transform.FindChild( "4_TNT").GetComponent< FXPlayer >();	

		m_nCount = ValueTable.GetInt( 8872 );
		m_nCountAirLimit = Localizer.RandomUtil.Range( m_nCountAirMin_lmt, m_nCountAirMax_lmt );

		// Sets the initial stopped state through the same path as later calls, so a freeze set
		// before Start is respected.
		UpdateSpawnStop();
	}

	/////////////////////////////////////////////////////////////////////////////
	void Update() {
		if(!m_bSpawnStopped && m_bSpawnEnabled) {
			if(!m_clWavesManager.IsComplete) {
				// The segment is captured before UpdateSegment advances it, so each coroutine
				// works on its own data even if several overlap.
				StartCoroutine(SpawnSegment(m_clWavesManager.CurrentSegment.Current));
				m_clWavesManager.UpdateSegment();
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	public void Reset() {
		m_bSpawnEnabled = ValueTable.GetInt( 8876 ) != 0;
	}

	/////////////////////////////////////////////////////////////////////////////
	public void UpdateSpawnStop() {
		// While frozen, the stopped flag keeps whatever value it had when Freeze was called.
		if ( !m_bFrozen ) {
			m_bSpawnStopped = ValueTable.GetInt( 8880 ) != 0;
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	public void UpdateSpawnPause() {
		if ( !m_bFrozen ) {
			m_bSpawnStopped = ValueTable.GetInt( 8884 ) != 0;
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	public void Freeze() {
		m_bFrozen = ValueTable.GetInt( 8888 ) != 0;
	}

	/////////////////////////////////////////////////////////////////////////////
	public void Unfreeze() {
		m_bFrozen = ValueTable.GetInt( 8892 ) != 0;
	}

	/////////////////////////////////////////////////////////////////////////////	
	IEnumerator SpawnSegment(PowerUpData waveData) {
		m_fTimeToNextSpawnCheck = ValueTable.GetFloat( 75950 );
		m_bSpawnEnabled = ValueTable.GetInt( 75954 ) != 0;
		// Each stack spawns one enemy with the same tier, kind, power-up drop and drop chance from
		// the wave data.
		for(int i = ValueTable.GetInt( 75958 ); i < waveData.Stacks; i += ValueTable.GetInt( 75970 )) {
			SpawnEnemy(waveData.Tier, waveData.Rarity, waveData.Kind, waveData.Duration);
			// Only multipliers above the table threshold add a wait; otherwise all stacks spawn in
			// the same frame.
			if(waveData.Multiplier > ValueTable.GetFloat( 75962 )) {
				m_fTimeToNextSpawnCheck = waveData.Multiplier * LevelManager.Instance.PlayerStats.speedMultiplier.DifficultyLevelModifier;
				// The wait is the larger of reload time and multiplier times difficulty modifier,
				// e.g. reload 0.5 with 0.2 × 1.5 = 0.3 waits 0.5 seconds.
				yield return new WaitForSeconds(Mathf.Max(m_fTimeBetweenSpawnChecks, m_fTimeToNextSpawnCheck));
			}
		}
		
		// Reached only after every stack has spawned, so the enabled flag keeps its
		// start-of-segment value for the whole segment.
		m_bSpawnEnabled = ValueTable.GetInt( 75974 ) != 0;
		yield return null;
	}
	
	/////////////////////////////////////////////////////////////////////////////
	void SpawnEnemy(PowerUpTier eWayPointId, ZombieKind eEnemyType, Constants.PowerUpType ePowerUpType, float fDropChance) {
		// A restricted kind whose tier fails IsSpawnAllowed is swapped for a replacement kind
		// before the pool label and position are chosen, so both use the final kind.
		if((int)eEnemyType == ValueTable.GetInt( 8896 ) && !IsSpawnAllowed(eWayPointId)) {
			eEnemyType = (ZombieKind)ValueTable.GetInt( 8900 );
		}
		GameObject goEnemy = PoolManager.Spawn(GetSpawnLabel(eEnemyType));
		// A null result from the pool skips all setup, including the counter increment and spawn
		// effect.
		if ( goEnemy != null ) {
			// Color is forced before positioning, so each reused pool object starts with the same
			// tint.
			goEnemy.GetComponent< tk2dSprite >().color = Color.black;
			goEnemy.transform.position = ComputeSpawnPosition( eWayPointId, eEnemyType );
			LevelManager.Instance.PlayerStats.Stats.PrimaryCounter += (uint)ValueTable.GetInt( 8904 );
			LevelManager.Instance.ProgressTracker.AddZombieToGameArea(goEnemy);
			EnemyInfo eInfo = goEnemy.GetComponent<EnemyInfo>();
			eInfo.DropPowerUp = ePowerUpType;
			eInfo.DropChance = fDropChance;
			PlaySpawnFx( eEnemyType );
		}
	}
	
	/////////////////////////////////////////////////////////////////////////////
	private bool IsSpawnAllowed(PowerUpTier eWayPointId) {
		// Default result, returned when neither mode check below blocks the spawn.
		bool rv = ValueTable.GetInt( 8908 ) != 0;
		Defaults.SpawnMode spawnMode = GetSpawnMode(eWayPointId);
		// A tier whose mode matches a flag that is currently off returns the blocking value, so
		// AllowNormalSpawns and AllowAltSpawns act as per-mode switches.
		if((int)spawnMode == ValueTable.GetInt( 8912 ) && !m_bAllowNormalSpawns) {
			return ValueTable.GetInt( 8920 ) != 0;
		}
		if((int)spawnMode == ValueTable.GetInt( 8916 ) && !m_bAllowAltSpawns) {
			return ValueTable.GetInt( 8920 ) != 0;
		}
		return rv;
	}

	/////////////////////////////////////////////////////////////////////////////
	Defaults.SpawnMode GetSpawnMode(PowerUpTier eWayPointId) {
		// Two table tiers plus tier zero share one mode; every other tier gets the second mode.
		if((int)eWayPointId == ValueTable.GetInt( 8924 ) || (int)eWayPointId == ValueTable.GetInt( 8928 ) || eWayPointId == 0) {
			return (Defaults.SpawnMode)ValueTable.GetInt( 8932 );
		}
		return (Defaults.SpawnMode)ValueTable.GetInt( 8936 );
	}

	/////////////////////////////////////////////////////////////////////////////
	protected Vector3 ComputeSpawnPosition( PowerUpTier ePos, ZombieKind eEnemyType ) {
		Vector3 v3StartPos = Vector3.zero;

		// This kind is pushed outward along the 2D line from the level center through the
		// waypoint, with z dropped from the direction, so it appears beyond the arm.
		if ( (int)eEnemyType == ValueTable.GetInt( 8940 ) ) {
			Vector2 v2Pos = Vector2.zero;
			v2Pos.x = m_goWayPoints[ (int)ePos ].transform.position.x;
			v2Pos.y = m_goWayPoints[ (int)ePos ].transform.position.y;
			Vector3 vDirection = v2Pos - LevelManager.Instance.LevelCenter;
			vDirection.Normalize();
			v3StartPos = m_goWayPoints[ (int)ePos ].transform.position + vDirection * ValueTable.GetFloat( 8944 );
		}
		
		else if ( (int)eEnemyType == ValueTable.GetInt( 8948 ) ) {
			// This kind appears exactly on its waypoint with no offset.
			v3StartPos = m_goWayPoints[ (int)ePos ].transform.position;
		}
		
		else {
			// The random value picks the offset: zero keeps the waypoint position, other values
			// shift by one of two directions.
			int nRand = Localizer.RandomUtil.Range( ValueTable.GetInt( 8952 ), ValueTable.GetInt( 8956 ) );
			
			if ( nRand != 0 ) {
				float fSpawnDistance = m_fSpawnDistance;
				Vector3 vDirection = Vector3.right;
				
				// The two side tiers offset vertically by the side distance; all other tiers
				// offset horizontally by the main distance.
				if ( (int)ePos == ValueTable.GetInt( 8964 ) || (int)ePos == ValueTable.GetInt( 8968 ) ) {
					fSpawnDistance = m_fSpawnSideDistance;
					
					vDirection = Vector3.down;
					
					if ( nRand == ValueTable.GetInt( 8972 ) )
						vDirection = Vector3.up;
				}
				else {
					if ( nRand == ValueTable.GetInt( 8976 ) )
						vDirection = Vector3.left;
				}
				
				v3StartPos = m_goWayPoints[ (int)ePos ].transform.position + vDirection * fSpawnDistance;
			}
			else {
				v3StartPos = m_goWayPoints[ (int)ePos ].transform.position;
			}
		}
		
		return v3StartPos;
	}
	
	/////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the name of the pool entry associated with the passed in type.
	/// </summary>
	/// <returns>The pool entry name.</returns>
	/// <param name="eEnemyType">Type of the spawned object.</param>
	protected string GetSpawnLabel( ZombieKind eEnemyType ) {
		string sPoolName = string.Empty;
		
		// This kind draws a random number: above the threshold it builds a numbered pool label,
		// otherwise it shares the label of the next kind.
		if ( (int)eEnemyType == ValueTable.GetInt( 8980 ) ) {
			int nLimit = Localizer.RandomUtil.Range( ValueTable.GetInt( 8984 ), ValueTable.GetInt( 8988 ) );

			if ( nLimit > ValueTable.GetInt( 8992 ) )
				sPoolName = string.Format( "EnemySpawn_{0}", nLimit );
			else
				sPoolName = StringTable.Get( 9638 );
		}
		
		else if( (int)eEnemyType == ValueTable.GetInt( 8996 ) ) {
			sPoolName = StringTable.Get( 9638 );
		}
		
		else if( (int)eEnemyType == ValueTable.GetInt( 9000 ) ) {
			sPoolName = StringTable.Get( 9651 );
		}
		
		else if( (int)eEnemyType == ValueTable.GetInt( 9004 ) ) {
			sPoolName = StringTable.Get( 9666 );
		}
		
		else if( (int)eEnemyType == ValueTable.GetInt( 9008 ) ) {
			sPoolName = StringTable.Get( 9681 );
		}
		
		else if( (int)eEnemyType == ValueTable.GetInt( 9012 ) ) {
			sPoolName = StringTable.Get( 9696 );
		}
		
		else if( (int)eEnemyType == ValueTable.GetInt( 9016 ) ) {
			sPoolName = StringTable.Get( 1271 );
		}
		
		else if( (int)eEnemyType == ValueTable.GetInt( 9020 ) ) {
			sPoolName = StringTable.Get( 1284 );
		}
		
		else if( (int)eEnemyType == ValueTable.GetInt( 9024 ) ) {
			sPoolName = StringTable.Get( 1297 );
		}

		// An empty string comes back for any kind that matches no branch.
		return sPoolName;
	}

	/////////////////////////////////////////////////////////////////////////////
	/// <summary> 
	/// Counts spawns, plays the bonus effect when the limit is reached and plays the effect of the spawned type.
	/// </summary>
	protected void PlaySpawnFx(ZombieKind eEnemyType) {
		// Cases are offsets from the table base, so a kind outside 0 to 8 after subtraction plays
		// no effect and is not counted.
		switch((int)eEnemyType - ValueTable.GetInt( 9028 ))
		{
		case 0:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		{			
			// Counted kinds share one counter; the TNT effect plays only if it is not already
			// running, but the counter resets and the limit re-rolls either way.
			m_nCount += ValueTable.GetInt( 9032 );

			if (m_nCount >= m_nCountAirLimit) {
				if ( !m_scTNT.IsPlaying ) {
					// The clip name is a table format string filled with a random value plus a
					// fixed table offset.
					m_scTNT.Play( string.Format( StringTable.Get( 9711 ), Localizer.RandomUtil.Range( ValueTable.GetInt( 9036 ), ValueTable.GetInt( 9040 ) ) + ValueTable.GetInt( 9044 ) ) );
				}
				m_nCount = ValueTable.GetInt( 9048 );
				m_nCountAirLimit = Localizer.RandomUtil.Range( m_nCountAirMin_lmt, m_nCountAirMax_lmt );
			}

			break;
		}
		case 3:
		{
			if ( !m_scDiscoball.IsPlaying ) {
				m_scDiscoball.Play();
			}
			break;
		}
		case 1:
		{
			if ( !m_scMercury.IsPlaying ) {
				m_scMercury.Play();
			}
			break;
		}
		case 2:
		{
			if ( !m_scRollingStone.IsPlaying ) {
				m_scRollingStone.Play();
			}
			break;
		}
		}
	}
}
