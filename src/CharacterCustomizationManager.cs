/*
 * Holds a player's team and appearance references, and SetKitColor recolours the hair, shirt, legs
 * and arms to one kit colour.
 */
using UnityEngine;

public class CharacterCustomizationManager : MonoBehaviour {

	public enum Teams
	{
		Player1,
		Player2
	}

	public int playerNumber;
	public Teams playerTeam;

	public string HairStyle;
	public string Beard;
	public GameObject Shirt;
	public SpriteRenderer[] Legs;
	public SpriteRenderer beardSprite;
	public SpriteRenderer hairSprite;
	public SpriteRenderer eyeWhite;
	public SpriteRenderer eyeColour;

	public SpriteRenderer[] Arms;

	public Color kitColor;
	// Use this for initialization
	void Start () {
	
	}

	public void SetKitColor(Color pKitColor) {
		kitColor = pKitColor;

		hairSprite.color = kitColor;
		Shirt.GetComponent<SpriteRenderer> ().color = kitColor;

		foreach (SpriteRenderer leg in Legs) {
			Color newColor = kitColor;
			// Legs and arms take the kit colour forced fully opaque, while the hair and shirt keep
			// whatever alpha was passed in.
			newColor.a = 1f;
			leg.color = newColor;
		}

		foreach (SpriteRenderer arm in Arms) {
			Color newColor = kitColor;
			newColor.a = 1f;
			arm.color = newColor;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
