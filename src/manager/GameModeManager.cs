using UnityEngine;

namespace manager
{
	/// <summary>
	/// Keeps the mode the room is in: plain interaction, decor editing, breeding or the close-up of
	/// one dog.
	/// </summary>
	public class GameModeManager
	{
		public enum Mode
		{
			Interaction,
			Decor,
			Breed,
			CloseUp,
			CameraUp
		}

		public static readonly GameModeManager instance = new GameModeManager();

		public Mode mode = Mode.Interaction;

		/// <summary>True while the close-up runs: queued dialogs wait until it ends.</summary>
		public bool blockDialogs;

		/// <summary>The dog the close-up looks at.</summary>
		public Transform closeUpTarget;

		/// <summary>
		/// Whether the close-up shows the dog from its front (a tap, the zoom button) or from the
		/// direction the camera came (a pinch).
		/// </summary>
		public bool closeUpFromFront = true;

		private Mode modeBeforeCloseUp = Mode.Interaction;

		public bool IsCloseUpView()
		{
			return mode == Mode.CloseUp;
		}

		public bool IsInteractionMode()
		{
			return mode == Mode.Interaction;
		}

		public bool IsDecorMode()
		{
			return mode == Mode.Decor;
		}

		public bool IsBreedMode()
		{
			return mode == Mode.Breed;
		}

		public bool IsCameraUpMode()
		{
			return mode == Mode.CameraUp;
		}

		public void SetInteractionMode()
		{
			mode = Mode.Interaction;
		}

		public void SetDecorMode()
		{
			mode = Mode.Decor;
		}

		public void StartCloseUpView(Transform target, bool fromFront = true)
		{
			if (mode != Mode.CloseUp)
			{
				modeBeforeCloseUp = mode;
			}
			mode = Mode.CloseUp;
			closeUpTarget = target;
			closeUpFromFront = fromFront;
			blockDialogs = true;
		}

		public void EndCloseUpView()
		{
			if (mode == Mode.CloseUp)
			{
				mode = modeBeforeCloseUp;
			}
			closeUpTarget = null;
			blockDialogs = false;
		}
	}
}
