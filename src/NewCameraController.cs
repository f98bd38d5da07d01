using UnityEngine;

/// <summary>
/// The camera rig (tag CameraHolder): fires the player's weapons for the HUD, moves along z and
/// keeps the tilt that counts as level.
/// </summary>
public class NewCameraController : MonoBehaviour
{
	public PlayerEntity player;
	public Cannon missileCannon;
	public bool LevelStarted;
	public Vector3 neutralTilt;

	public void fireBullet()
	{
		player.mCannon.fire();
	}

	public void fireRocket()
	{
		player.rockets.fire();
	}

	public void fireMissile()
	{
		missileCannon.fire();
	}

	public void moveCameraOnZ(float distance)
	{
		transform.position += new Vector3(0, 0, distance);
	}

	public void recalibrate()
	{
		neutralTilt = Input.acceleration;
	}
}
