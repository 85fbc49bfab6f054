/*
 * Tracks a character's hit points and an optional shield, keeps the linked EnergyBar in step, and
 * handles death. Damage drains shieldHealth first while it is above zero and reaches currentHealth
 * only after the shield is spent. When health reaches zero, KillCharacter reports the death to the
 * rule manager for the current mode and marks the character dead. It then swaps the eye objects
 * and moves the body onto another layer.
 */
using UnityEngine;

public class TFHealthController : MonoBehaviour {

	public int currentHealth = 100;
	public EnergyBar healthBar;


	public Ground3D.Gametype currentGameType;

	public GameObject eyes;
	public GameObject eyesDead;

	public AudioSource deathSound;

	public GameObject deathParticleEffect;

	public bool isShielded;

	public int shieldHealth;

	public GameObject shieldPrefab;

	public GameObject shield;
	// Use this for initialization
	void Start () {
	
	}


	/// <summary>
	/// Every call refills shieldHealth to 20, but a new shield object is spawned only when not
	/// already shielded. A shield left behind by an earlier DeactivateShield is destroyed first, so
	/// only one shield child exists.
	/// </summary>
	public void ActivateShield() {
		shieldHealth = 20;
		if(!isShielded) {
			if(shield)
				Destroy(shield);
			shield = Instantiate(shieldPrefab);

			shield.transform.parent = transform;
			shield.transform.localPosition = new Vector3(-0.06f, 0.53f,0);
			isShielded = true;
		}
	}

	/// <summary>
	/// Only stops the shield's particles; the object stays attached until the next ActivateShield
	/// destroys it.
	/// </summary>
	public void DeactivateShield() {
		isShielded = false;
		shield.GetComponent<ParticleSystem>().Stop();
	}
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clamps at 100: with currentHealth 90 and amount 20 the sum 110 exceeds the cap, so health
	/// becomes 100. A negative amount is added unchecked.
	/// </summary>
	public void AddHealth(int amount) {
		if(currentHealth+amount <= 100) {
			currentHealth+=amount; 
		}
		else currentHealth = 100;

		healthBar.valueCurrent = currentHealth;		
	}

	/// <summary>
	/// Reached by name through SendMessage from TFHitDetector. The float is truncated by the int
	/// cast, so 5.9 removes 5.
	/// </summary>
	public void Damage(float amount) {
		if(shieldHealth <= 0)
		{
			// A shield whose health is already spent is switched off here before health takes the
			// hit.
			if(isShielded)
			{
				DeactivateShield();
			}
		currentHealth-=(int)amount;
		healthBar.valueCurrent = currentHealth;


		if(healthBar.valueCurrent <= 0) {
			KillCharacter();
		}
		}
		else {
			// Damage beyond the remaining shield is dropped: with shieldHealth 20 and amount 25 it
			// goes to -5, is clamped to 0, the shield deactivates, and currentHealth is untouched.
			shieldHealth-= (int)amount;

			if(shieldHealth < 0) {
				shieldHealth = 0;
				DeactivateShield();
			}
		}
	}

	public void OnCollisionEnter(Collision collision) {
	
	}

	public void KillCharacter() {

		if(currentGameType == Ground3D.Gametype.Jetpack) {
			gameObject.GetComponent<JetpackMainCharacter2D>().isDead = true;
			healthBar.gameObject.SetActive(false);

			// Notify Rule Manager
			if(gameObject.tag == "Player 1") {
				GameObject jetmaniaRuleManager = GameObject.FindGameObjectWithTag("Rules Manager");
				if(jetmaniaRuleManager !=null) {
					jetmaniaRuleManager.GetComponent<JetmaniaRuleManager>().PlayerDeath(1, gameObject);
				}
			} else if(gameObject.tag == "Player 2") {
				GameObject jetmaniaRuleManager = GameObject.FindGameObjectWithTag("Rules Manager");
				if(jetmaniaRuleManager !=null) {
					jetmaniaRuleManager.GetComponent<JetmaniaRuleManager>().PlayerDeath(2, gameObject);
				}
			}

			if(deathSound)
				deathSound.Play();


			// Instantiate Death Particles Effect
			Instantiate(deathParticleEffect, transform.position, transform.rotation);

		} else {

			// This branch chooses by the GameOptionsManager's currentGameType, not by this
			// component's field; a mode other than Fighting or Soccer notifies no rule manager.
			if(gameObject.tag == "Player 1") {
			

				if(GameObject.FindGameObjectWithTag("Game Options Manager").GetComponent<GameOptionsManager>().currentGameType == GameOptionsManager.GameType.Fighting) {
					GameObject fighting3DRuleManager = GameObject.FindGameObjectWithTag("Rules Manager");

					fighting3DRuleManager.GetComponent<FightingRuleManager>().PlayerDeath(1, gameObject.GetComponent<MainCharacter3D>().Skeleton.gameObject);
				}
				else if(GameObject.FindGameObjectWithTag("Game Options Manager").GetComponent<GameOptionsManager>().currentGameType == GameOptionsManager.GameType.Soccer) {
					GameObject football3DRuleManager = GameObject.FindGameObjectWithTag("Rules Manager");


					football3DRuleManager.GetComponent<RuleManager>().PlayerDeath(1, gameObject.GetComponent<MainCharacter3D>().Skeleton.gameObject);
				}		

			} else if(gameObject.tag == "Player 2") {
				if(GameObject.FindGameObjectWithTag("Game Options Manager").GetComponent<GameOptionsManager>().currentGameType == GameOptionsManager.GameType.Fighting) {
					GameObject fighting3DRuleManager = GameObject.FindGameObjectWithTag("Rules Manager");
					
					fighting3DRuleManager.GetComponent<FightingRuleManager>().PlayerDeath(2, gameObject.GetComponent<MainCharacter3D>().Skeleton.gameObject);
				} 
				else if(GameObject.FindGameObjectWithTag("Game Options Manager").GetComponent<GameOptionsManager>().currentGameType == GameOptionsManager.GameType.Soccer) {
					GameObject football3DRuleManager = GameObject.FindGameObjectWithTag("Rules Manager");
					football3DRuleManager.GetComponent<RuleManager>().PlayerDeath(2, gameObject.GetComponent<MainCharacter3D>().Skeleton.gameObject);
				}
			}
		
			gameObject.GetComponent<MainCharacter3D>().isKicking = false;
			gameObject.GetComponent<MainCharacter3D>().isDead = true;
		}
		
		
		eyes.SetActive(false);
		eyesDead.SetActive(true);

		// Set layer to Dead Body
		gameObject.layer = 26;
		// Only children and grandchildren are relabelled; deeper descendants keep their layer.
		foreach (Transform child in transform)
		{
			
			child.gameObject.layer = 26;
			foreach (Transform grandchild in child)
			{
				grandchild.gameObject.layer = 26;
			}
		}
	}
}
