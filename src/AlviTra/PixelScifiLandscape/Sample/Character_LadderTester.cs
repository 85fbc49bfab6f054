using System.Collections.Generic;
using UnityEngine;

namespace AlviTra.PixelScifiLandscape.Sample {
	[AddComponentMenu("AlviTra/PixelScifiLandscape/Sample/Ladder/Character/Character_LadderTester")]
	public class Character_LadderTester : MonoBehaviour {

		// The ladder colliders the character is inside now
		public List<Object_Ladder_Collider> ladderColliders = new List<Object_Ladder_Collider>();

		public void OnLadderColliderEnter(Object_Ladder_Collider a_rCollider)
		{
			ladderColliders.Add(a_rCollider);
		}

		public void OnLadderColliderExit(Object_Ladder_Collider a_rCollider)
		{
			ladderColliders.Remove(a_rCollider);
		}
	}
}
