/*
 * Picks the background sprite once, at start, from the static groundID, which keeps its value
 * across scene loads.
 */
using UnityEngine;

public class GroundChange : MonoBehaviour {

    public System.Collections.Generic.List<Sprite> Grounds = new System.Collections.Generic.List<Sprite>();
    public SpriteRenderer BG;
    public static int groundID;


    // Use this for initialization
    void Start()
    {

        SetGround();
    }
    void SetGround()
    {
        // Ids 1 to 4 map to Grounds[0] to Grounds[3], 5 reuses Grounds[0], and anything else,
        // including the default 0, falls back to Grounds[1], so the list needs at least four
        // sprites or id 4 throws.
        switch (groundID)
        {

            case 1:
                BG.sprite = Grounds[0];
                break;
            case 2:
                BG.sprite = Grounds[1];
                break;
            case 3:
                BG.sprite = Grounds[2];
                break;
            case 4:
                BG.sprite = Grounds[3];
                break;
            case 5:
                BG.sprite = Grounds[0];
                break;
            default:
                BG.sprite = Grounds[1];
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }


}
