/*
 * While a collider tagged Arm 1 or Arm 2 touches this grab point, the WrestlingMainChar2D on that
 * arm's root object uses armLiftStr as that arm's strength; when contact ends, the strength goes
 * back to arm1StrMaster or arm2StrMaster.
 */
using UnityEngine;

public class GrabPointScript : MonoBehaviour {

    public WrestlingMainChar2D wrestlerScript;

    // Use this for initialization
    void Start()
    {
        // Reads the component from the topmost transform, not from this object.
        wrestlerScript = gameObject.transform.root.GetComponent<WrestlingMainChar2D>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The script comes from the colliding arm's root, so the arm's owner is changed, whichever
    /// object holds this point.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Arm 1")
        {
            WrestlingMainChar2D wrScript = coll.gameObject.transform.root.GetComponent<WrestlingMainChar2D>();
            wrScript.arm1Str = wrScript.armLiftStr;
        }
        if (coll.gameObject.tag == "Arm 2")
        {
            WrestlingMainChar2D wrScript = coll.gameObject.transform.root.GetComponent<WrestlingMainChar2D>();
            wrScript.arm2Str = wrScript.armLiftStr;
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Arm 1")
        {
            WrestlingMainChar2D wrScript = coll.gameObject.transform.root.GetComponent<WrestlingMainChar2D>();
            wrScript.arm1Str = wrScript.arm1StrMaster;
        }
        if (coll.gameObject.tag == "Arm 2")
        {
            WrestlingMainChar2D wrScript = coll.gameObject.transform.root.GetComponent<WrestlingMainChar2D>();
            wrScript.arm2Str = wrScript.arm2StrMaster;
        }
    }
}
