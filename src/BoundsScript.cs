using UnityEngine;

public class BoundsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter(Collider hit)
    {

        if (hit.gameObject.transform.root.gameObject.tag == "Player 1")
        {
            hit.gameObject.transform.root.GetChild(0).transform.position = new Vector3(0, 0, 0);
        }
    }
}
