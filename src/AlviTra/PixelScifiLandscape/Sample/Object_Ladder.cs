using UnityEngine;

namespace AlviTra.PixelScifiLandscape.Sample {
	[AddComponentMenu("AlviTra/PixelScifiLandscape/Sample/Ladder/Object_Ladder")]
	public class Object_Ladder : MonoBehaviour {
	}
}
