using UnityEngine;

public class MainCharacter3D : MonoBehaviour {

	public bool isCPU;
	public bool isDead;
	public bool isKicking;
	public float springStrength;

	public Rigidbody Skeleton;

	public GameObject[] regularLegs;
	public GameObject[] longLegs;

	/// <summary>
	/// Shows the long legs and hides the regular ones, or the other way round.
	/// </summary>
	public void SetLongLegs(bool isLong) {
		foreach (GameObject leg in longLegs) {
			leg.SetActive(isLong);
		}

		foreach (GameObject leg in regularLegs) {
			leg.SetActive(!isLong);
		}
	}
}
