using UnityEngine;

public class FootballerBaseScript : MonoBehaviour {

    public MainCharacter3D body;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
