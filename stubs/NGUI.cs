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
	public bool value;
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIScrollBar : MonoBehaviour {
	public float value;
}
