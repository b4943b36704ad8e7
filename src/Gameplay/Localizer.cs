/*
 * Singleton that survives scene loads, wraps UnityEngine.Random and serves table-based sine and
 * cosine. Awake fills the tables before any lookup, and Start reseeds the generator.
 */
using UnityEngine;
using System;

namespace Gameplay
{
	public sealed class Localizer : MonoBehaviour 
	{
		private int size = ValueTable.GetInt(59268);
		private float indexScale;

		private float[] sinTable;
		private float[] cosTable;

		private int indexVal;

		public int Range(int bottom, int top)
		{
			// The integer form excludes top, and the float form includes it.
			return UnityEngine.Random.Range(bottom, top);
		}

		public float Range(float bottom, float top)
		{
			return UnityEngine.Random.Range(bottom, top);
		}

		//Singleton
		static Localizer instance = null;
		public static Localizer RandomUtil
		{
			get
			{
				return instance;
			}
		}

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
			TableInit();
		}

		void Start()
		{
			// Millisecond ranges from 0 to 999, so there are at most 1000 seeds.
			UnityEngine.Random.seed = DateTime.Now.Millisecond;
		}

		void TableInit()
		{
			sinTable = new float[size];
			cosTable = new float[size];

			// indexScale scales an angle into a table index.
			indexScale = size / ValueTable.GetFloat(59240);

			float angle = ValueTable.GetFloat(59244);
			for (int i = ValueTable.GetInt(59248); i < size; i += ValueTable.GetInt(59256))
			{
				sinTable[i] = Mathf.Sin(angle);
				cosTable[i] = Mathf.Cos(angle);
				// The angle advances by a fixed step per entry, so entry i holds the value at the
				// starting angle plus i steps.
				angle += ValueTable.GetFloat(59252) / size;
			}
		}

		public float SampleSin(float angle)
		{
			indexVal = (int)(angle * indexScale) % size;
			// C# % keeps the sign of the dividend, so a negative angle gives a negative index, and
			// indexes below the threshold are read size entries further on.
			return indexVal < ValueTable.GetInt(59260) ? sinTable[indexVal + size] : sinTable[indexVal];
		}

		public float SampleCos(float angle)
		{
			indexVal = (int)(angle * indexScale) % size;
			return indexVal < ValueTable.GetInt(59264) ? cosTable[indexVal + size] : cosTable[indexVal];
		}
	}
}
