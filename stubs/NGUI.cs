// Stand-in for the NGUI user-interface add-on: the widgets keep the values the scripts set; nothing
// is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public Color color = Color.white;
}

public class UIToggle : MonoBehaviour {
	bool isChecked;

	/// <summary>Called with the new value whenever it changes, as NGUI's onChange is; the scene wires it.</summary>
	public System.Action<bool> onChange;

	public bool value {
		get => isChecked;
		set {
			if (isChecked == value) return;
			isChecked = value;
			onChange?.Invoke(value);
		}
	}
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIScrollBar : MonoBehaviour {
	public float value;
}
