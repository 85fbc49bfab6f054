using UnityEngine;

public class JetpackMainCharacter2D : MonoBehaviour {

	public bool isCPU;
	public bool isDead;
}
