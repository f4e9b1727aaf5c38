// Stand-in for the Unity engine: UnityEngine.UI. Nothing is drawn or laid out; the components keep
// their values. Button.onClick is invoked by the host for a click; setting Toggle.isOn fires onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {

public abstract class Graphic : UIBehaviour {
	public Color color = Color.white;
	public Material material;
	public virtual void SetAllDirty() { }
}

public abstract class MaskableGraphic : Graphic {
}

public class Text : MaskableGraphic {
	public string text = "";
	public Font font;
	public int fontSize = 14;
}

public class Image : MaskableGraphic {
	public enum Type { Simple, Sliced, Tiled, Filled }
	public Sprite sprite;
	public Type type;
	public float fillAmount = 1;
}

public class Selectable : UIBehaviour {
	public bool interactable = true;
	public Graphic targetGraphic;
}

public class Button : Selectable {
	public class ButtonClickedEvent : UnityEvent { }
	public ButtonClickedEvent onClick = new ButtonClickedEvent();
}

public class Toggle : Selectable {
	public class ToggleEvent : UnityEvent<bool> { }
	public ToggleEvent onValueChanged = new ToggleEvent();
	bool m_IsOn = true;

	public bool isOn {
		get { return m_IsOn; }
		set {
			if (m_IsOn == value) return;
			m_IsOn = value;
			onValueChanged.Invoke(value);
		}
	}
}

public class Shadow : UIBehaviour {
	public Color effectColor = new Color(0, 0, 0, 0.5f);
}

public class Outline : Shadow { }
}

namespace UnityEngine {

public class Canvas : Behaviour {
	public int sortingOrder;
	public string sortingLayerName = "Default";
}
}
