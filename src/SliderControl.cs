using UnityEngine;

public class SliderControl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        thisSlider = GetComponent<UISlider>();
    }

    public UISlider thisSlider;
	// Update is called once per frame
	void Update ()
	{
	    if (thisSlider.value > 0.5f)
	    {
	        thisSlider.value = 0.5f;
	    }
        
	}
}
