using UnityEngine;

namespace AlviTra.PixelScifiLandscape.Sample {
	[AddComponentMenu("AlviTra/PixelScifiLandscape/Sample/Ladder/Character/Character_LadderTesterListener")]
	public class Character_LadderTesterListener : MonoBehaviour {

		public Character_LadderTester ladderTester;

		//Called when we hit a trigger collider in the scene
	    private void OnTriggerEnter2D(Collider2D a_rCollider)
	    {
	        //Register this as a ladder
	        Object_Ladder_Collider lCollider = a_rCollider.GetComponent<Object_Ladder_Collider>();
	        if(lCollider != null)
	        {
	            ladderTester.OnLadderColliderEnter(lCollider);
	        }        
	    }
	    
	    //Called when we exit a trigger collider in the scene
	    private void OnTriggerExit2D(Collider2D a_rCollider)
	    {
	        //Unregister the ladder
	        Object_Ladder_Collider lCollider = a_rCollider.GetComponent<Object_Ladder_Collider>();
	        // Exit is filtered the same way as enter, so each ladder the tester is told about is
	        // later removed by the same check.
	        if(lCollider != null)
	        {
	            ladderTester.OnLadderColliderExit(lCollider);
	        }        
	    }
	}
}
