using UnityEngine;

public class ScrollReset : MonoBehaviour
{

    public UIScrollBar bar;

    public bool pressed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!pressed)
        {
            bar.value = 0.5F;
        }


    }
    void OnPress(bool isPressed)
    {
        pressed = isPressed;

    }


}
