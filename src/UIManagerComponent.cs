/*
 * Base hooks for screens: only screens that carry a PauseCallbacks component set the shared pause
 * flag on appear and disappear, and reset the game time scale on appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManagerComponent : MonoBehaviour
{
	public virtual void BeforeAppear()
	{
		
	}
	public virtual void OnAppear()
	{
        if (transform.GetComponent<PauseCallbacks>() != null)
        {
            Constant.IsShowingPause = true;
            Time.timeScale = Constant.GAME_TIMESCALE;
        }
	}
	public virtual void OnDisappear()
	{
        if (transform.GetComponent<PauseCallbacks>() != null)
        {
            Constant.IsShowingPause = false;
        }
	}
}
