using UnityEngine;

/// <summary>
/// Counts time down from MAX_TIME while running; it does not stop on its own at zero.
/// </summary>
public class CustomTimerScript : MonoBehaviour
{
	
	public bool isRunning = false;
	public float time;
	
	private float MAX_TIME = 10f;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void startTimer()
	{
		
		time = MAX_TIME;
		isRunning = true;
		// Sets timeScale back to 1 so a game paused earlier does not freeze the countdown.
		Time.timeScale = 1;
		
	}
	
	
	public void stopTimer()
	{
		isRunning = false;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isRunning == true)
		{
			
			// May go below zero; callers have to check the value themselves.
			time -= Time.deltaTime;
			
			print("Time : " + time);
		}
		
	}
}
