using UnityEngine;

/// <summary>
/// Tints this object's sprite with one of four inspector colours chosen by the public Set methods.
/// </summary>
public class SkyScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetRain()
    {
        // Requires a SpriteRenderer on the same object.
        GetComponent<SpriteRenderer>().color = rain;
    }

    public void SetSnow()
    {
        GetComponent<SpriteRenderer>().color = snow;
    }

    public void SetDry()
    {
        GetComponent<SpriteRenderer>().color = dry;
    }

    public void SetNight()
    {
        GetComponent<SpriteRenderer>().color = night;
    }

    public Color dry;
    public Color night;
    public Color rain;
    public Color snow;
}
