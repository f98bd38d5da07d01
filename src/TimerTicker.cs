using UnityEngine;

/// <summary>
/// Counts seconds down as m:ss in a text of its own; at zero the text is cleared.
/// </summary>
public class TimerTicker : MonoBehaviour
{
	public TextMesh TickerText;
	private float secondsLeft;

	public void SetTicker(float seconds)
	{
		secondsLeft = seconds;
		Show();
	}

	void Update()
	{
		if (secondsLeft <= 0)
			return;
		secondsLeft -= Time.deltaTime;
		Show();
	}

	void Show()
	{
		int seconds = (int)Mathf.Ceil(secondsLeft);
		TickerText.text = seconds > 0 ? string.Format("{0}:{1:00}", seconds / 60, seconds % 60) : "";
	}
}
