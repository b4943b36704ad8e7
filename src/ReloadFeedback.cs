using UnityEngine;

/// <summary>
/// The reload mark on the explosion button: it is seen only while the component is enabled.
/// </summary>
public class ReloadFeedback : MonoBehaviour
{
	void OnEnable()
	{
		renderer.enabled = true;
	}

	void OnDisable()
	{
		renderer.enabled = false;
	}
}
