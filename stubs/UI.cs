// Stand-in for Unity's UI (UnityEngine.UI): controls that hold their state, with no drawing and no
// events of their own.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic { }

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Dropdown : Selectable
	{
		public int value;
	}

	public class Slider : Selectable
	{
		float current;
		public float minValue, maxValue = 1;
		public Transform fillRect;

		public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
	}
}
