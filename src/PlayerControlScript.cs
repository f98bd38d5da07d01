using UnityEngine;

/// <summary>
/// On "Root": steers the player by the tilt away from level once the level has started, and shows
/// the screen that ends the level.
/// </summary>
public class PlayerControlScript : MonoBehaviour
{
	public PlayerEntity player;
	public NewCameraController cameraController;
	public float sensitivity = 100;
	public GameObject LevelFailScreen;
	public GameObject LevelCompleteScreen;
	public bool NoHit;
	public bool isWon;

	void Update()
	{
		if (!cameraController.LevelStarted)
			return;
		Vector3 tilt = Input.acceleration - cameraController.neutralTilt;
		player.setMovement(tilt.x * sensitivity * Time.deltaTime, tilt.y * sensitivity * Time.deltaTime);
	}

	public void showLevelFailCompleteScreen()
	{
		if (isWon)
			LevelCompleteScreen.SetActive(true);
		else
			LevelFailScreen.SetActive(true);
	}
}
