// Stands in for the Unity engine's UI: text, images and buttons, with only what the game's scripts call.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		float fill = 1;
		public Color color = new Color(1, 1, 1, 1);

		/// <summary>
		/// Kept within 0..1, as in Unity.
		/// </summary>
		public float fillAmount {
			get => fill;
			set => fill = value < 0 ? 0 : value > 1 ? 1 : value;
		}
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}
