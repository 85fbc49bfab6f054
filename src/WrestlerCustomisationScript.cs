/*
 * At start, randomises a wrestler's look from the lists held on the game controller's
 * ColorManagerScript. Hair sprites, hair colour, skin colour, boots and shorts, and outfit colour
 * each sit behind their own flag. The controller is found by tag, so an object tagged Wrestling
 * Game Controller with that component must exist when this runs.
 */
using UnityEngine;

public class WrestlerCustomisationScript : MonoBehaviour {

    public SpriteRenderer[] skin;
    public SpriteRenderer[] outfit;

    public Color currSknClr;

    public ColorManagerScript colorManager;
    public GameObject wrestlingGameController;

    public Color curOutfitClr;

    public SpriteRenderer sprHair;
    public SpriteRenderer sprFacialHair;
    public SpriteRenderer sprBoots1;
    public SpriteRenderer sprBoots2;
    public SpriteRenderer sprShorts1;
    public SpriteRenderer sprShorts2;

    public bool isRandomOutfitClr;
    public bool isRandomHairClr;
    public bool isRandomSkinClr;
    public bool isRandomOutfit;
    public bool isRandomHair;

    // Use this for initialization
    void Start () {
        //Get the game controller
        wrestlingGameController = GameObject.FindGameObjectWithTag("Wrestling Game Controller");
        colorManager = wrestlingGameController.GetComponent<ColorManagerScript>();

        if(isRandomHair)
        {
            // Hair and facial hair are picked independently. Random.Range with int arguments
            // excludes the upper bound, so an index is always in range, as long as the list is not
            // empty.
            sprHair.sprite = colorManager.hair[Random.Range(0, colorManager.hair.Length)];
            sprFacialHair.sprite = colorManager.facialHair[Random.Range(0, colorManager.facialHair.Length)];
        }

        if(isRandomHairClr)
        {
            Color hairColor = colorManager.hairColours[Random.Range(0, colorManager.hairColours.Length)];

            // Only renderers that have a sprite are tinted, so an empty facial hair slot keeps its
            // colour.
            if(sprHair.sprite)
                sprHair.color = hairColor;

            if(sprFacialHair.sprite)
                sprFacialHair.color = hairColor;
        }

        //Set skin colour        
        if (isRandomSkinClr)
        {
            // Without the flag, currSknClr keeps its Inspector value and the skin renderers are
            // not recoloured.
            currSknClr = colorManager.skinColours[Random.Range(0, colorManager.skinColours.Length)];
        }

        //Set skin colour
        if (isRandomSkinClr)
        {
            foreach (SpriteRenderer s in skin)
            {
                s.color = currSknClr;
            }
        }

        //Set outfit
        if (isRandomOutfit)
        {
            // One index is used for both boots1 and boots2 so that the pair matches. This means
            // boots2 needs at least as many entries as boots1, and shorts2 the same for shorts1.
            int newIndex = Random.Range(0, colorManager.boots1.Length);

            sprBoots1.sprite = colorManager.boots1[newIndex];
            sprBoots2.sprite = colorManager.boots2[newIndex];

            newIndex = Random.Range(0, colorManager.shorts1.Length);

            sprShorts1.sprite = colorManager.shorts1[newIndex];
            sprShorts2.sprite = colorManager.shorts2[newIndex];
        }

        //Set random outfit colour
        if( isRandomOutfitClr)
        {
            // Without this flag, curOutfitClr keeps its Inspector value, and it is still applied
            // below.
            curOutfitClr = colorManager.cpuOutiftColours[Random.Range(0, colorManager.cpuOutiftColours.Length)];
        }

        //Set outfit colour
        foreach (SpriteRenderer o in outfit)
        {
            // The outfit colour is applied whatever the flags say. The boots are coloured inside
            // the loop, so they only change if outfit has at least one renderer.
            o.color = curOutfitClr;

            sprBoots1.color = curOutfitClr;
            sprBoots2.color = curOutfitClr;
        }
    }
}
