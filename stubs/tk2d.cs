// Stand-in for the 2D Toolkit plug-in: a sprite component and a progress bar whose Value stays
// within 0..1. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
}

public class tk2dUIProgressBar : MonoBehaviour
{
	float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
