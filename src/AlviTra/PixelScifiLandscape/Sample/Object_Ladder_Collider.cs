/*
 * Links a ladder's trigger collider to the ladder object it belongs to.
 */
using UnityEngine;

namespace AlviTra.PixelScifiLandscape.Sample {
	[AddComponentMenu("AlviTra/PixelScifiLandscape/Sample/Ladder/Object_Ladder_Collider")]
	public class Object_Ladder_Collider : MonoBehaviour {

		public Object_Ladder ladder;
	}
}
