using UnityEngine;

public class ColorManagerScript : MonoBehaviour {

    public Sprite[] hair;
    public Sprite[] facialHair;
    public Sprite[] boots1;
    public Sprite[] boots2;
    public Sprite[] shorts1;
    public Sprite[] shorts2;

    public Color[] hairColours;
    public Color[] skinColours;
    public Color[] cpuOutiftColours;
}
