using UnityEngine;

public class HUDFPS : MonoBehaviour {
	
	public float updateInterval = 0.5F;
	
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	private TextMesh _texto;

	
	
	void Start()
	{
		_texto = this.GetComponent<TextMesh>();
	    timeleft = updateInterval;
		transform.GetChild(1).renderer.material.color = Color.black;
		DontDestroyOnLoad(this);
		
	}

	void Update()
	{
	    // Interval ended - update GUI text and start new interval
	    timeleft -= Time.deltaTime;
		// Sums instantaneous frame rates, so the shown value is their average over the interval. A
		// paused frame (timeScale 0, so deltaTime 0) has no rate to read and is not counted.
		if (Time.deltaTime == 0)
			return;
		accum += Time.timeScale/Time.deltaTime;
	    ++frames;
		// With the default 0.5 s interval, about 30 frames at 60 FPS pass before each refresh.
		if( timeleft <= 0.0 )
		{
			float fps = accum/frames;
			_texto.text = System.String.Format ("{0:F2} FPS", fps);
			if(fps < 10)
				_texto.renderer.material.color = Color.red;
			else if (fps < 30)
				_texto.renderer.material.color = Color.yellow;
			else
				_texto.renderer.material.color = Color.green;

			// Resets the countdown rather than carrying the overshoot, so each interval can run
			// slightly long.
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
