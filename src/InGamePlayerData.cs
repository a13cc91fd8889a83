/*
 * Fills the in-match name, picture and XP labels from the static GameConstants when the scene
 * wakes, then opens and closes the two profile popups. gameModeID chooses the layout: 1 fills the
 * practice header, while 2 and 3 fill both multiplayer headers, with 2 using
 * GameConstants.OpponentProfileImg and 3 a fixed texture. Outside the GameOver scene the profile
 * panels are filled too. Opening or closing either popup sets the static popup flags on both
 * batsman classes together.
 */
using UnityEngine;

public class InGamePlayerData : MonoBehaviour {

    public UIPanel myProfile;
    public UIPanel oppProfile;
    public UILabel Practice_MyName;
    public UILabel Multi_MyName;
    public UILabel Multi_OppName;
    public UITexture Practice_MyPic;
    public UITexture Multi_MyPic;
    public UITexture Multi_OppPic;
    public UITexture Profile_MyPic;
    public UITexture Profile_OppPic;
    public UILabel Profile_MyName, Profile_MyTotalMatches, Profile_MyGamesWon, Profile_MyWinPercent, Profile_MyWinStreak, Profile_MyCoins, Profile_MyXPLevel;
    public UILabel Profile_OppName, Profile_OppTotalMatches, Profile_OppGamesWon, Profile_OppWinPercent, Profile_OppWinStreak, Profile_OppCoins, Profile_OppXPLevel;
    public UIProgressBar Profile_MyXPPoints, Profile_OppXPPoints;

    public UILabel oppHeaderXPLevel;
    public UnityEngine.Texture2D botImage;
    public UnityEngine.Texture2D botImageOpp;


    void Awake()
    {

        if (GameConstants.gameModeID == 1)
        {
            Debug.Log("Practice Called");

            // Names are cut to seven characters, so "Alexander" shows as "Alexand", while a name
            // of seven or fewer is kept whole by the Substring(0, Length) branch.
            if (GameConstants.myName.Length > 7)
            {

                Practice_MyName.text = GameConstants.myName.Substring(0, 7);
            }
            else
            {
                Practice_MyName.text = GameConstants.myName.Substring(0, GameConstants.myName.Length);

            }
            Practice_MyPic.material.mainTexture = GameConstants.MyProfileImg.texture;


        }
        else if (GameConstants.gameModeID == 2 || GameConstants.gameModeID == 3)
        {
            Debug.Log("MyName: " + GameConstants.myName);

            // Counted once for each Awake in modes 2 and 3; practice mode 1 does not add to it.
            GameConstants.ExhaustGameplaysNumbers++;


            if (GameConstants.myName.Length > 7)
            {

                Multi_MyName.text = GameConstants.myName.Substring(0, 7);
            }
            else
            {
                Multi_MyName.text = GameConstants.myName.Substring(0, GameConstants.myName.Length);

            }

            Multi_MyPic.material.mainTexture = GameConstants.MyProfileImg.texture;
            Debug.Log("OppName: " + GameConstants.oppName + " " + GameConstants.OppXPLevel);

            if (GameConstants.oppName.Length > 7)
            {

                Multi_OppName.text = GameConstants.oppName.Substring(0, 7);
            }
            else
            {
                Multi_OppName.text = GameConstants.oppName.Substring(0, GameConstants.oppName.Length);

            }
            // Mode 3 uses the inspector-assigned botImageOpp texture instead of
            // GameConstants.OpponentProfileImg.
            if (GameConstants.gameModeID == 2)
            {
                Multi_OppPic.material.mainTexture = GameConstants.OpponentProfileImg.texture;
            }
            else if (GameConstants.gameModeID == 3)
            {
                Multi_OppPic.material.mainTexture = botImageOpp;
            }

            oppHeaderXPLevel.text = GameConstants.OppXPLevel.ToString();


        }

        // In the GameOver scene the profile panels are not filled; in any other scene every
        // Profile_ field used below must be assigned in the inspector or these calls throw.
        if (Application.loadedLevelName != "GameOver")
        {
            SetMyProfile();
            SetOppProfile();
        }
    }


    /// <summary>
    /// Fills the own-profile popup with the same seven-character name rule, the profile picture,
    /// coins and XP level.
    /// </summary>
    void SetMyProfile()

    {
        Debug.Log("Entering SetMYProfile");
        if (GameConstants.myName.Length > 7)
        {

            Profile_MyName.text = GameConstants.myName.Substring(0, 7);
        }
        else
        {
            Profile_MyName.text = GameConstants.myName.Substring(0, GameConstants.myName.Length);

        }

        Profile_MyPic.material.mainTexture = GameConstants.MyProfileImg.texture;


        Profile_MyCoins.text = GameConstants.MyCoins.ToString();
        Profile_MyXPLevel.text = GameConstants.MyXPLevel.ToString();

        Debug.Log("xs  " + GameConstants.MyXPPoints + "  " + PlayerXPCounter.currentRequiredXP);

    }
    /// <summary>
    /// Works like SetMyProfile for the opponent, except that the picture is set only in mode 2, so
    /// other modes keep whatever texture the panel already has.
    /// </summary>
    void SetOppProfile()
    {

        if (GameConstants.oppName.Length > 7)
        {

            Profile_OppName.text = GameConstants.oppName.Substring(0, 7);
        }
        else
        {
            Profile_OppName.text = GameConstants.oppName.Substring(0, GameConstants.oppName.Length);

        }
        if (GameConstants.gameModeID == 2)
        {
            Profile_OppPic.material.mainTexture = GameConstants.OpponentProfileImg.texture;
        }
        Profile_OppCoins.text = GameConstants.OppCoins.ToString();
        Profile_OppXPLevel.text = GameConstants.OppXPLevel.ToString();

    }

    public void Close()
    {
        // Both flags are cleared together, matching the Open methods, so neither batsman class is
        // left with its popup flag set.
        BatsManFunctionality.popUpOn = false;
        batsmanForBot.Botpopupon = false;
        this.myProfile.gameObject.SetActive(false);
    }
    public void CloseOppProfile()
    {
       BatsManFunctionality.popUpOn = false;
       batsmanForBot.Botpopupon = false;
       Debug.Log("Close");
        this.oppProfile.gameObject.SetActive(false);
    }

    public void OpenMyProfile()
    {
        BatsManFunctionality.popUpOn = true;
        batsmanForBot.Botpopupon = true;
        this.myProfile.gameObject.SetActive(true);
    }
    public void OpenPlayerProfile()
    {
        BatsManFunctionality.popUpOn = true;
        batsmanForBot.Botpopupon = true;
        this.oppProfile.gameObject.SetActive(true);
    }



    // Update is called once per frame
    void Update()
    {

    }
}
