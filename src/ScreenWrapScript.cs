/*
 * Moves an object that has left the camera view across to the opposite horizontal edge, once per
 * exit. Start gathers its sprite renderers, falling back to its own renderer, and Update checks
 * whether the first one is visible every frame.
 */
using UnityEngine;

public class ScreenWrapScript : MonoBehaviour {

    public Renderer[] renderers;

    public bool isWrappingX;
    public bool isWrappingY;
	// Use this for initialization
	void Start () {
        renderers = GetComponentsInChildren<SpriteRenderer>();

        if(renderers == null || renderers.Length == 0)
            renderers = new Renderer[] { GetComponent<Renderer>() };
	}

    bool CheckRenderers()
    {
        foreach(Renderer r in renderers)
        {
            if(r.isVisible)
                return true;
        }

        return false;
    }

    void ScreenWrap()
    {
        // Coming back into view clears the flags, so the next exit can wrap again.
        if(renderers[0].isVisible)
        {
            isWrappingX = false;
            isWrappingY = false;
            return;
        }

        // Only one jump per exit: after wrapping, nothing moves until the first renderer becomes
        // visible again.
        if(isWrappingX)
            return;

        Camera cam = Camera.main;
        Vector3 viewPos = cam.WorldToViewportPoint(transform.position);
        Vector3 worldPos = transform.position;

        if(!isWrappingX)
        {
            if(viewPos.x > 1)
            {
                worldPos.x = Camera.main.ViewportToWorldPoint(new Vector3(0,viewPos.y,0)).x;
                isWrappingX = true;
            }
            else if(viewPos.x < 0)
            {
                worldPos.x = Camera.main.ViewportToWorldPoint(new Vector3(1,viewPos.y,0)).x;
                isWrappingX = true;
                
            }
        }
        
        

        // Moves the root so the whole character jumps; e.g. viewport x 1.1 puts it at the left
        // edge, viewport x 0.
        transform.root.position = worldPos;


    }



	// Update is called once per frame
	void Update () {
        ScreenWrap();
	}
}
