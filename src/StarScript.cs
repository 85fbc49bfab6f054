/*
 * Places this star at a random spot in the upper part of the main camera's view and gives it a
 * random size.
 */
using UnityEngine;

public class StarScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        
        // Viewport y from 0.4 to 1 keeps stars in the top 60% of the screen.
        Vector3 position = new Vector3(Random.Range(0.0f, 1.0f), Random.Range(0.4f, 1.0f));

        position = Camera.main.ViewportToWorldPoint(position);

        // Z is forced to 0 so the star sits on the sprite plane.
        position = new Vector3(position.x, position.y, 0);

        transform.position = position;

        float scale = Random.Range(0.1f, 0.6f);

        transform.localScale = new Vector3(scale, scale, 1.0f);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
