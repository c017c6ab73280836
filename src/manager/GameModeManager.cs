using UnityEngine;

namespace manager
{
	/// <summary>
	/// Keeps the mode the room is in: plain interaction, decor editing or breeding, and whether the
	/// close-up of one dog runs.
	/// </summary>
	public class GameModeManager
	{
		public enum Mode
		{
			Interaction,
			Decor,
			Breed,
			CameraUp
		}

		public static readonly GameModeManager instance = new GameModeManager();

		public Mode mode = Mode.Interaction;

		/// <summary>True while queued dialogs wait.</summary>
		public bool blockDialogs;

		/// <summary>The dog the close-up looks at.</summary>
		public Transform closeUpTarget;

		/// <summary>
		/// Whether the close-up shows the dog from its front (a tap, the zoom button) or from the
		/// direction the camera came (a pinch).
		/// </summary>
		public bool closeUpFromFront = true;

		private bool closeUp;

		public bool IsCloseUpView()
		{
			return closeUp;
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
			closeUp = true;
			closeUpTarget = target;
			closeUpFromFront = fromFront;
		}

		public void EndCloseUpView()
		{
			closeUp = false;
			closeUpTarget = null;
		}
	}
}
