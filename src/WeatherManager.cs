/*
 * Picks a random weather when the game starts and restyles the scene to match. Rain and snow each
 * set the sky colour, cloud tint, ground sprite, ground colour, ground physics material, particle
 * effects and player friction. Dry only sets player friction, so everything else stays as the
 * scene or an earlier call left it.
 */
using UnityEngine;

public class WeatherManager : MonoBehaviour {

    public Color rainSkyColor;
    public Color rainCloudColor;
    public Color rainGroundColor;
    public PhysicsMaterial2D rainMaterial;

    public Color snowSkyColor;
    public Color snowCloudColor;
    public Color snowGroundColor;
    public PhysicsMaterial2D snowMaterial;

    public Sprite dryGroundSprite;
    public Sprite snowGroundSprite;

    public GameObject groundPlane;
    public GameObject snowParticles;
    public GameObject rainParticles;

    public PhysicsMaterial2D playerMaterial;

	// Use this for initialization
	void Start () {
        //Randomly set weather at start of game
        float r = Random.Range(0, 100);

        // Random.Range with int arguments returns 0 to 99. Values 0–32 give snow, 33–65 give rain
        // and 66–99 give dry, which is 33, 33 and 34 chances out of 100.
        if( r < 33)
        {
            SetSnowing();
        }
        else if( r < 66)
        {
            SetRaining();
        }
        else
        {
            SetDry();
        }
    }
	
    public void SetRaining()
    {
        // Friction is 0 in snow, 0.05 in rain and 0.4 when dry, so the player slides most on snow.
        playerMaterial.friction = 0.05f;

        snowParticles.SetActive(false);
        rainParticles.SetActive(true);

        Camera.main.backgroundColor = rainSkyColor;

        // Clouds are looked up by tag on every call, so only objects that are active and tagged
        // Cloud at that moment get tinted. Each one must have a SpriteRenderer.
        GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");

        foreach (GameObject c in clouds)
        {
            c.GetComponent<SpriteRenderer>().color = rainCloudColor;
        }

        // Rain keeps the dry ground sprite and only tints it.
        groundPlane.GetComponent<SpriteRenderer>().sprite = dryGroundSprite;
        groundPlane.GetComponent<SpriteRenderer>().color = rainGroundColor;
        groundPlane.GetComponent<Collider2D>().sharedMaterial = rainMaterial;
    }

    public void SetSnowing()
    {
        playerMaterial.friction = 0.0f;

        snowParticles.SetActive(true);
        rainParticles.SetActive(false);

        Camera.main.backgroundColor = snowSkyColor;

        GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");

        foreach (GameObject c in clouds)
        {
            c.GetComponent<SpriteRenderer>().color = snowCloudColor;
        }

        groundPlane.GetComponent<SpriteRenderer>().sprite = snowGroundSprite;
        groundPlane.GetComponent<SpriteRenderer>().color = snowGroundColor;
        groundPlane.GetComponent<Collider2D>().sharedMaterial = snowMaterial;
    }

    public void SetDry()
    {
        // Particles, colours and materials are left untouched here.
        playerMaterial.friction = 0.4f;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
