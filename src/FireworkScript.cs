/*
 * Gives a firework a random colour from possibleColours, puts it on the Background sorting layer,
 * and destroys it when its particles are gone.
 */
using UnityEngine;

public class FireworkScript : MonoBehaviour {

	public Color[] possibleColours;

	// Use this for initialization
	void Start () 
	{
		// possibleColours needs at least one entry, or this index fails.
		this.GetComponent<ParticleSystem> ().startColor = possibleColours [Random.Range (0, possibleColours.Length)];
		this.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingLayerName = "Background";
		this.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = -750;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(this.GetComponent<ParticleSystem>() && !this.GetComponent<ParticleSystem>().IsAlive())
		{
			Destroy(this.gameObject);
		}
	}
}
