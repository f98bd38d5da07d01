/*
 * Shows a rush value on a button: each frame it takes the time left until the matching
 * TimerPreference deadline, turns it into minutes, divides by Constants.PerGoldTime and rounds up.
 * Missile and cannon buttons read the buy deadline while the item selected in the workshop can't
 * be used yet, and the upgrade deadline once it can.
 */
using System;
using AssemblyCSharp;
using UnityEngine;

public class CostUpdate : MonoBehaviour
{
    public enum ButtonType
    {
        HELI,
        BOMB,
        CANNON,
        MISSLE
    }

    public ButtonType _Type;
    WorkshopUIManager _Workshop;
    StoreUIManager _Store;
    TextMesh _Text;
    string format = "{0}";

	void Start ()
	{
	    _Workshop = FindObjectOfType<WorkshopUIManager>();
        _Store = FindObjectOfType<StoreUIManager>();

        TextMesh[] texts = GetComponentsInChildren<TextMesh>();
        foreach (TextMesh t in texts)
        {
	        // Only the first child TextMesh named RushValue is kept; without one _Text stays null.
	        if (t.name.Equals("RushValue"))
	        {
	            _Text = t;
                break;
	        }
	    }
	}

	void Update ()
	{

	    if (_Type == ButtonType.HELI)
        {
            // Example: 95 seconds left with PerGoldTime 2 gives 95 / 60 / 2 ≈ 0.79, shown as 1; a
            // deadline already past gives zero or a negative value.
            int mins = (int)Mathf.Ceil((float)(TimerPreference.HeliBuy - DateTime.UtcNow).TotalSeconds / 60 / Constants.PerGoldTime);
            _Text.text = string.Format(format, mins);
        }
	    else if (_Type == ButtonType.BOMB)
	    {
	        int mins = (int)Mathf.Ceil((float)(TimerPreference.BombBuy - DateTime.UtcNow).TotalSeconds / 60 / Constants.PerGoldTime);
            _Text.text = string.Format(format, mins);
        }
	    else if (_Type == ButtonType.MISSLE)
	    {
	        int mins = 0;
	        // The workshop's selected missile decides between the buy and the upgrade deadline.
	        if (!TimerPreference.CanUseMissle((int) _Workshop._SelectedMissle))
	        {
	            mins = (int) Mathf.Ceil((float) (TimerPreference.MissleBuy - DateTime.UtcNow).TotalSeconds/60/Constants.PerGoldTime);
	        }
            else
            {
                mins = (int)Mathf.Ceil((float)(TimerPreference.MissleUpgrade - DateTime.UtcNow).TotalSeconds / 60 / Constants.PerGoldTime);
            }
            _Text.text = string.Format(format, mins);
        }
        else
        {
            // CANNON, the only type not matched above, lands here.
            int mins = 0;
            if (!TimerPreference.CanUseCannon((int)_Workshop._SelectedCannon))
            {
                mins = (int)Mathf.Ceil((float)(TimerPreference.CannonBuy - DateTime.UtcNow).TotalSeconds / 60 / Constants.PerGoldTime);
            }
            else
            {
                mins = (int)Mathf.Ceil((float)(TimerPreference.CannonUpgrade - DateTime.UtcNow).TotalSeconds / 60 / Constants.PerGoldTime);
            }
            _Text.text = string.Format(format, mins);
        }

	}
}
