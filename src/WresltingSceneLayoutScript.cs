/*
 * At start, fits the wrestling ring to the main camera's width. The posts are placed at 14% and
 * 86% across the viewport. The ring centre and base are stretched in proportion to the distance
 * between the posts. The out-of-bounds markers are placed beyond each screen edge.
 */
using UnityEngine;

public class WresltingSceneLayoutScript : MonoBehaviour {

    public Transform ringPostLeft;
    public Transform ringPostRight;

    public GameObject ringCenter;
    public GameObject ringBase;

    public Transform boundsLeft;
    public Transform boundsRight;

    // Use this for initialization
    void Start () {
        //Manual screen layout
        ringPostLeft.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.14f, 0.0f, 0.0f)).x, ringPostLeft.transform.position.y, ringPostLeft.transform.position.z);
        ringPostRight.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.86f, 0.0f, 0.0f)).x, ringPostRight.transform.position.y, ringPostRight.transform.position.z);

        // For example, a view 10 units wide puts the posts 0.72 × 10 = 7.2 apart. That gives a
        // centre x-scale of 11.16 and a base x-scale of 11.772. Each post keeps its own height, so
        // any height difference adds to this distance.
        float rpDist = Vector2.Distance( ringPostLeft.position, ringPostRight.position);

        //Set ring based on distance between posts
        ringCenter.transform.localScale = new Vector3(rpDist * 1.55f, ringCenter.transform.localScale.y, ringCenter.transform.localScale.z);
        ringBase.transform.localScale = new Vector3(rpDist * 1.635f, ringBase.transform.localScale.y, ringBase.transform.localScale.z);

        // The bounds sit 20% of the viewport width past each edge, at the left post's height and
        // depth. An object therefore has to leave the screen fully before it reaches them.
        boundsLeft.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0.0f, 0.0f)).x, ringPostLeft.transform.position.y, ringPostLeft.transform.position.z);
        boundsRight.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(1.20f, 0.0f, 0.0f)).x, ringPostLeft.transform.position.y, ringPostLeft.transform.position.z);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
