using manager;
using UnityEngine;

/// <summary>
/// The close-up camera, on the game scene's main camera: while GameModeManager's close-up runs it
/// eases the camera to a point above and beside the dog and keeps it looking at the dog; when the
/// close-up ends it eases the camera back to one of GameScene's presets.
/// </summary>
public class LookAtCam : MonoBehaviour
{
	// The camera's height and distance from the dog stay within what ZoomController's pinch reads
	// as the close-up's range: (y - 0.8) / 1.7 runs from 0 to 1.
	const float MIN_OFFSET = 0.8f;
	const float MAX_OFFSET = 2.5f;
	const float START_OFFSET = 1.2f;
	const float TWEEN_TIME = 0.8f;

	/// <summary>
	/// True while the camera travels into or out of the close-up.
	/// </summary>
	public bool inTween;

	/// <summary>
	/// True once the player has turned this close-up: it then ends at the preset nearest to where
	/// the camera looks from, not at the one it started from.
	/// </summary>
	public bool rotationFlag;

	Transform target;
	// Sideways, height and distance from the dog, turned by yaw degrees around the vertical.
	Vector3 offset;
	float yaw;

	Vector3 tweenFromPosition;
	Quaternion tweenFromRotation;
	float tweenStep;
	bool backToMainView;

	void LateUpdate()
	{
		GameModeManager gm = GameModeManager.instance;
		Transform closeUpTarget = gm.IsCloseUpView() ? gm.closeUpTarget : null;
		if (closeUpTarget != target)
		{
			if (target == null)
			{
				StartCloseUp(closeUpTarget, gm.closeUpFromFront);
			}
			else if (closeUpTarget == null)
			{
				EndCloseUp();
			}
			target = closeUpTarget;
			inTween = target != null || backToMainView;
			tweenStep = 0f;
			tweenFromPosition = transform.position;
			tweenFromRotation = transform.rotation;
		}
		if (target == null && !backToMainView)
		{
			return;
		}

		GameScene gameScene = GameScene.instance;
		Vector3 position;
		Quaternion rotation;
		if (target != null)
		{
			position = target.position + Quaternion.Euler(0, yaw, 0) * offset;
			rotation = Quaternion.LookRotation(target.position - position);
		}
		else
		{
			position = gameScene.cameraP[gameScene.cameraIndex];
			rotation = Quaternion.Euler(gameScene.cameraR[gameScene.cameraIndex]);
		}

		if (inTween)
		{
			tweenStep += Time.deltaTime / TWEEN_TIME;
			if (tweenStep < 1f)
			{
				transform.position = Vector3.Lerp(tweenFromPosition, position, tweenStep);
				transform.rotation = Quaternion.Lerp(tweenFromRotation, rotation, tweenStep);
				return;
			}
			inTween = false;
		}

		if (target != null)
		{
			transform.position = position;
			transform.rotation = rotation;
		}
		else
		{
			backToMainView = false;
			gameScene.SetCameraPosition(gameScene.cameraP[gameScene.cameraIndex], gameScene.cameraR[gameScene.cameraIndex]);
			gameScene.showMainViewFlag = true;
		}
	}

	/// <summary>
	/// A tap or the zoom button shows the dog from its front; a pinch keeps the direction the
	/// camera came from.
	/// </summary>
	void StartCloseUp(Transform dog, bool fromFront)
	{
		if (GameScene.instance != null)
		{
			GameScene.instance.showMainViewFlag = false;
		}
		rotationFlag = false;
		backToMainView = false;
		offset = new Vector3(0, START_OFFSET, START_OFFSET);
		Vector3 fromDog = transform.position - dog.position;
		yaw = fromFront ? dog.eulerAngles.y : Mathf.Atan2(fromDog.x, fromDog.z) / Mathf.PI * 180f;
	}

	void EndCloseUp()
	{
		GameScene gameScene = GameScene.instance;
		if (gameScene != null && rotationFlag)
		{
			gameScene.cameraIndex = gameScene.GetClosestCameraPreset();
		}
		backToMainView = gameScene != null;
	}

	/// <summary>
	/// Moves the camera by (x, y, z) in its sideways, height and distance from the dog (relative),
	/// or puts it there; height and distance stay within the close-up's range.
	/// </summary>
	public void SetCameraOffset(float x, float y, float z, bool relative)
	{
		Vector3 change = new Vector3(x, y, z);
		offset = relative ? offset + change : change;
		offset.y = Mathf.Clamp(offset.y, MIN_OFFSET, MAX_OFFSET);
		offset.z = Mathf.Clamp(offset.z, MIN_OFFSET, MAX_OFFSET);
	}

	/// <summary>
	/// Turns the close-up around the dog by the given degrees.
	/// </summary>
	public void Rotate(float angle)
	{
		yaw += angle;
	}
}
