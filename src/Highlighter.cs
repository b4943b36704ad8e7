/*
 * While its Button is neither active nor selected, pulses the sprite's scale between 1 and 1.2 on
 * real time, so it keeps moving when timeScale is 0. Once selected, the sprite turns grey and
 * returns to scale 1.
 */
using UnityEngine;

public class Highlighter : MonoBehaviour {

  Button m_button;
  tk2dBaseSprite m_sprite;
  float m_startTime;
  float m_elapsedTime;

	// Use this for initialization
	void Start () {
    m_button = GetComponent<Button>();
    m_sprite = GetComponent<tk2dBaseSprite>();
    m_startTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
    if(m_button != null)
        if(!m_button.IsActive)
          if(!m_button.Selected) {
            // PingPong over a length of 1 at speed 7.5 completes one grow-and-shrink cycle about
            // every 0.27 seconds.
            m_elapsedTime = Mathf.PingPong((Time.realtimeSinceStartup - m_startTime) * 7.5f, 1f);
            m_sprite.color = Color.white;
            m_sprite.scale = Vector3.one + ((Vector3.one * 1.2f) - Vector3.one) * m_elapsedTime;
          }

    if(m_button != null && m_button.Selected) {
      m_sprite.color = Color.grey;
      m_sprite.scale = Vector3.one;
    }

	}
}
