/*
 * Keeps the active input lock level and turns screen touches into world positions, picking for
 * each side of the level the touch nearest that side's last result. Awake publishes the singleton
 * and seeds the stored lock; LockLevel raises that lock to at least a level chosen from
 * PageNavigator's state, and the Raise and Reduce methods only move it up or down. Every
 * GetTouchLocation overload funnels into the five-argument one, which calls the GetClosestLocation
 * chain and records the result per side. The scan's reference point, the candidate and the best
 * distance all live in shared fields that each call overwrites.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class GameSettings : MonoBehaviour 
	{
		// The tutorial shows its text prompts only for scheme 0.
		public int ControlScheme;
		/// <summary>
		/// Read through LockLevel, which may report a higher level, and changed only by Awake,
		/// ReduceLockLevel and RaiseLockLevel.
		/// </summary>
		private InputLockLevel inputLock;
		private Side m_OtherSide;
		private float min_MinDistance;
		private float min_Distance;
		/// <summary>
		/// Indexed by (int)Side and holding each side's last result, so every side passed in must
		/// cast below this length.
		/// </summary>
		private Vector2[] m_LastTouches = new Vector2[ValueTable.GetInt(59208)];
		private Vector2 m_Loc = Vector2.zero;
		private Vector2 m_OtherLoc = Vector2.zero;
		private Vector2 closest_Position = Vector2.zero;
		private Vector2 curr_Position = Vector2.zero;

		/// <summary>
		/// Null until Awake runs, so Instance must not be read before then.
		/// </summary>
		private static GameSettings instance = null;
		public static GameSettings Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Gets the input lock level.
		/// </summary>
		/// <value>The input lock.</value>
		public InputLockLevel LockLevel
		{
			get
			{
				InputLockLevel storedLock = inputLock;
				int pageLock;

				// A current page takes precedence over history, and history over neither.
				if (PageNavigator.Instance.HasCurrentPage)
				{
					pageLock = ValueTable.GetInt(59072);
				}
				else if (PageNavigator.Instance.HasHistory)
				{
					pageLock = ValueTable.GetInt(59076);
				}
				else
				{
					pageLock = ValueTable.GetInt(59080);
				}

				// For example, a stored lock of 1 and a page lock of 3 yield 3, so page state can
				// only raise the level.
				return (InputLockLevel)(Mathf.Max((int)storedLock, pageLock));
			}
		}

		void Awake()
		{
			instance = this;

			inputLock = (InputLockLevel)ValueTable.GetInt(59084);
		}

		public Vector2 GetTouchWorldPosition(Touch touch)
		{
			return Instance.ScreenToWorld(touch.position);
		}

		public Vector2 GetTouchLocation(Vector2 position)
		{
			return GetTouchLocation(ValueTable.GetInt(59088) != 0, (Side)ValueTable.GetInt(59092), position, Vector2.zero, ValueTable.GetFloat(59096));
		}

		public Vector2 GetTouchLocation(Side side, Vector2 position, Vector2 last, float radius)
		{
			return GetTouchLocation(ValueTable.GetInt(59100) != 0, side, position, last, radius);
		}

		public Vector2 GetTouchLocation(bool countInvalid, Side side, Vector2 position, Vector2 last, float radius)
		{
			m_Loc.x = ValueTable.GetFloat(59104);
			m_Loc.y = ValueTable.GetFloat(59108);

			if (countInvalid)
			{
				// This branch takes its side check, last point, radius and excluded position from
				// table defaults rather than from the arguments.
				m_Loc = GetClosestLocation(
					m_LastTouches[(int)side],
					(Side)side);
			}
			else
			{
				// The other side is found first so that its touch can be excluded when this side
				// is resolved below.
				m_OtherSide = (Side)(((int)side + ValueTable.GetInt(59112)) % ValueTable.GetInt(59116));
				m_OtherLoc = GetClosestLocation(
					m_LastTouches[(int)m_OtherSide],
					(Side)m_OtherSide,
					last,
					radius);

				// Passing m_OtherLoc as noPos keeps both sides from claiming the same touch.
				m_Loc = GetClosestLocation(
					m_LastTouches[(int)side],
					(Side)side,
					last,
					radius,
					m_OtherLoc);
			}

			// Stored even when no touch qualified, so the next call starts from the fallback
			// position.
			m_LastTouches[(int)side] = m_Loc;
			return m_Loc;
		}

		private Vector2 GetClosestLocation(Vector2 current, Side side)
		{
			return GetClosestLocation(current, side, ValueTable.GetInt(59120) != 0, Vector2.zero, ValueTable.GetFloat(59124), new Vector2(ValueTable.GetFloat(59128), ValueTable.GetFloat(59132)));
		}

		private Vector2 GetClosestLocation(Vector2 current, Side side, Vector2 noPos)
		{
			return GetClosestLocation(current, side, ValueTable.GetInt(59136) != 0, Vector2.zero, ValueTable.GetFloat(59140), noPos);
		}

		private Vector2 GetClosestLocation(Vector2 current, Side side, Vector2 last, float radius)
		{
			return GetClosestLocation(current, side, ValueTable.GetInt(59144) != 0, last, radius, new Vector2(ValueTable.GetFloat(59148), ValueTable.GetFloat(59152)));
		}

		private Vector2 GetClosestLocation(Vector2 current, Side side, Vector2 last, float radius, Vector2 noPos)
		{
			return GetClosestLocation(current, side, ValueTable.GetInt(59156) != 0, last, radius, noPos);
		}

		/// <summary>
		/// Returns the qualifying touch nearest m_Loc. If no touch qualifies, it returns the
		/// starting value of closest_Position.
		/// </summary>
		private Vector2 GetClosestLocation(Vector2 current, Side side, bool skipSideCheck, Vector2 last, float radius, Vector2 noPos)
		{
			closest_Position.x = ValueTable.GetFloat(59160);
			closest_Position.y = ValueTable.GetFloat(59164);

			min_MinDistance = ValueTable.GetFloat(59168);

			Touch touch;
			Touch[] touches = Input.touches;

			for (int i = ValueTable.GetInt(59172); i < touches.Length; i += ValueTable.GetInt(59184))
			{
				touch = touches[i];
				curr_Position = GetTouchWorldPosition(touch);
				// The match is exact, so only a touch at exactly the excluded world position is
				// skipped.
				if (!curr_Position.Equals(noPos))
				{
					// Touches in either of the two table-given phases are ignored.
					if ((int)touch.phase != ValueTable.GetInt(59176) && (int)touch.phase != ValueTable.GetInt(59180))
					{
						if (skipSideCheck || IsTouchOnSide(side, curr_Position, last, radius))
						{
							// A NaN reference makes the first qualifying touch the reference, and
							// the change persists in m_Loc.
							if (float.IsNaN(m_Loc.x) || float.IsNaN(m_Loc.y))
							{
								m_Loc = curr_Position;
							}

							min_Distance = Vector2.Distance(m_Loc, curr_Position);
							// The comparison is strict, so on a tie the earlier touch is kept.
							if (min_Distance < min_MinDistance)
							{
								min_MinDistance = min_Distance;
								closest_Position = curr_Position;
							}
						}
					}
				}
			}

			return closest_Position;
		}

		public bool IsTouchOnSide(Side side, Vector2 pos, Vector2 last, float radius)
		{
			// A point exactly on the center line counts as Left, and any other Side value passes
			// this test.
			if (side == Side.Left && pos.x > LevelManager.Instance.LevelCenter.x || side == Side.Right && pos.x <= LevelManager.Instance.LevelCenter.x)
			{
				return false;
			}
			else
			{
				// Strict: with last (0,0) and radius 2, the point (2,0) is rejected.
				return Vector2.Distance(pos, last) < radius ? true : false;
			}
		}

		public Vector2 ScreenToWorld(Vector2 position)
		{
			// The Vector3 result narrows to Vector2, dropping z.
			return tk2dCamera.inst.camera.ScreenToWorldPoint(position);
		}

		public void ReduceLockLevel(InputLockLevel code)
		{
			// For example, code 3 minus a step of 1 gives 2, and that stays unless it falls below
			// the table floor; inputLock changes only if the result is lower.
			code = (InputLockLevel)Mathf.Max((int)code - ValueTable.GetInt(59200), ValueTable.GetInt(59204));
			if ((int)code < (int)inputLock)
			{
				inputLock = code;
			}
		}

		public void RaiseLockLevel(InputLockLevel code)
		{
			// Never lowers the lock.
			if ((int)code > (int)inputLock)
			{
				inputLock = code;
			}
		}
	}
}
