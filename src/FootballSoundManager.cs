using UnityEngine;

public class FootballSoundManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnCollisionEnter2D(Collision2D hit)
    {
        if(hit.gameObject.tag == "Football")
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
