/*
 * Every frame, in the editor as well as in play mode, copies orderInLayer into this object's
 * Renderer sorting order, so the mesh draws at that position in its sorting layer.
 */
using UnityEngine;

namespace AlviTra.PixelScifiLandscape.Sample {
	[ExecuteInEditMode]
	[AddComponentMenu("AlviTra/PixelScifiLandscape/Sample/Mesh/SetOrderInLayer")]
	public class SetOrderInLayer : MonoBehaviour {

		public int orderInLayer = 0;

		// Update is called once per frame
		void Update () {
			// Objects without a Renderer are skipped.
			if( GetComponent<Renderer>() != null ) {
				GetComponent<Renderer>().sortingOrder = orderInLayer;
			}
		}
	}
}
