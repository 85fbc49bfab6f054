/*
 * At scene start caps the frame rate at 60, then gives every object tagged Player 1 or Player 2
 * that side's kit colour. Each object's saved customisation is looked up through PlayerPrefsX
 * under a key built from its own playerTeam and playerNumber. Only when nothing is saved are a
 * random hair style, beard and beard colour assigned.
 */
using UnityEngine;

public class TeamManagerScript : MonoBehaviour {

	public Sprite[] HairStyles;
	public Sprite[] Beards;

	public Color[] RandomColors;

	public GameObject[] Player1Players;
	public GameObject[] Player2Players;


	public Color Player1KitColor;
	public Color Player2KitColor;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;

		Player1Players = GameObject.FindGameObjectsWithTag("Player 1");
		Player2Players = GameObject.FindGameObjectsWithTag("Player 2");

		foreach(GameObject player in Player1Players) {
			CharacterCustomizationManager customizationMan = player.GetComponent<CharacterCustomizationManager>();


			customizationMan.SetKitColor(Player1KitColor);

			// The key comes from the component's playerTeam, not from the tag being iterated; team
			// Player1 with playerNumber 3 gives "Player13".
			string key;
			if(customizationMan.playerTeam == CharacterCustomizationManager.Teams.Player1) {
				key = "Player1"+customizationMan.playerNumber;
			}
			else {
				key = "Player2"+customizationMan.playerNumber;
			}
			string[] stringArray = PlayerPrefsX.GetStringArray(key);


			// An empty array means no saved look. The int form of Random.Range excludes its
			// maximum, so indices stay in range, but HairStyles, Beards and RandomColors must each
			// hold at least one entry.
			if(stringArray.Length == 0) {
				// Apply randomness
				
				
				
				
				Color randomBeardColor = RandomColors[Random.Range(0, RandomColors.Length)];
				
				
				customizationMan.hairSprite.sprite = HairStyles[Random.Range(0, HairStyles.Length)];
				customizationMan.beardSprite.sprite = Beards[Random.Range(0, Beards.Length)];
				customizationMan.beardSprite.color = randomBeardColor;
			}
		}

		
		// Same steps as the loop above, using Player2KitColor.
		foreach(GameObject player in Player2Players) {


			CharacterCustomizationManager customizationMan = player.GetComponent<CharacterCustomizationManager>();

			customizationMan.SetKitColor(Player2KitColor);

			string key;
			if(customizationMan.playerTeam == CharacterCustomizationManager.Teams.Player1) {
				key = "Player1"+customizationMan.playerNumber;
			}
			else {
				key = "Player2"+customizationMan.playerNumber;
			}
			string[] stringArray = PlayerPrefsX.GetStringArray(key);
			
			
			if(stringArray.Length == 0) {
				// Apply randomness
				
				
				
				
				Color randomBeardColor = RandomColors[Random.Range(0, RandomColors.Length)];
				
				
				customizationMan.hairSprite.sprite = HairStyles[Random.Range(0, HairStyles.Length)];
				customizationMan.beardSprite.sprite = Beards[Random.Range(0, Beards.Length)];
				customizationMan.beardSprite.color = randomBeardColor;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
