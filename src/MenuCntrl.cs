/*
 * Drives the main menu. It toggles the panels so one is shown at a time, sets the difficulty on a
 * BotCntrl, loads the match scene and manages the ball skin buttons. Each frame it shows Allcoins2
 * and paints the camera background from R, G and B.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCntrl : MonoBehaviour
{
    public BotCntrl Bot;
    /// <summary>
    /// Allcoins2 is the banked total that BallCntrl.exitWinner adds match coins to; Allcoins is a
    /// separate static value.
    /// </summary>
    public int Allcoins2, SelectedSkin;
    public static float Allcoins;
    public float R, G, B, TimeColor;
    public Text Allcoinstxt;
    public Camera camera;
    public GameObject Player1Pnl, Player2Pnl, SkinsPnl, MainMenu, Select1, Select2, Select3, Select4, Select5, Selected1, Selected2, Selected3, Selected4, Selected5;

    void Start()
    {
        TimeColor = 0;
        Player1Pnl.SetActive(false);
        Player2Pnl.SetActive(false);
        SkinsPnl.SetActive(false);
        MainMenu.SetActive(true);
    }
    void Update()
    {
        TimeColor += Time.deltaTime;
        ColorCntrl();
        Allcoinstxt.text = Allcoins2.ToString();
    }
    void ColorCntrl()
    {
        camera.backgroundColor = new Color(R, G, B);
    }
    
    /// <summary>
    /// Each difficulty button writes a level from 0 to 4, which BotCntrl.Start reads to choose its
    /// speed and reaction point.
    /// </summary>
    public void VeryEasy()
    {
        Bot.Harder = 0;
    }
    public void Easy()
    {
        Bot.Harder = 1;
    }
    public void Normal()
    {
        Bot.Harder = 2;
    }
    public void Hard()
    {
        Bot.Harder = 3;
    }  
    public void VeryHard()
    {
        Bot.Harder = 4;
    }
    public void OnevsBot()
    {
        // Loads the match scene by name, whereas BallCntrl loads scenes by index.
        Application.LoadLevel("1vsBot");
    }
    public void Player1()
    {
        Player1Pnl.SetActive(true);
        MainMenu.SetActive(false);
    }
    public void Player2()
    {
        Player2Pnl.SetActive(true);
        MainMenu.SetActive(false);
    }
    public void Skins()
    {
        SkinsPnl.SetActive(true);
        MainMenu.SetActive(false);
    }
    /// <summary>
    /// Returns to the main menu from any sub-panel by hiding all three.
    /// </summary>
    public void Cancel()
    {
        Player1Pnl.SetActive(false);
        Player2Pnl.SetActive(false);
        SkinsPnl.SetActive(false);
        MainMenu.SetActive(true);
    }
    /// <summary>
    /// Reveals this skin's select button when the static Allcoins is at least 0; nothing is
    /// subtracted.
    /// </summary>
    public void Buy_Ball_2()
    {
        if(Allcoins >= 0)
        {
            Select2.SetActive(true);
        }
    }
    public void Buy_Ball_3()
    {
        if (Allcoins >= 0)
        {
            Select3.SetActive(true);
        }
    }
    public void Buy_Ball_4()
    {
        if (Allcoins >= 0)
        {
            Select4.SetActive(true);
        }
    }
    public void Buy_Ball_5()
    {
        if (Allcoins >= 0)
        {
            Select5.SetActive(true);
        }
    }
    /// <summary>
    /// Swaps a skin's select button for its selected marker.
    /// </summary>
    public void Select_Ball_1()
    {
        Select1.SetActive(false);
        Selected1.SetActive(true);
    }    
    public void Select_Ball_2()
    {
        Select2.SetActive(false);
        Selected2.SetActive(true);
    }
    public void Select_Ball_3()
    {
        Select3.SetActive(false);
        Selected3.SetActive(true);
    }
    public void Select_Ball_4()
    {
        Select4.SetActive(false);
        Selected4.SetActive(true);
    }
    public void Select_Ball_5()
    {
        Select5.SetActive(false);
        Selected5.SetActive(true);
    }

    /// <summary>
    /// Stores the chosen skin as a zero-based index, so balls 1 through 5 give 0 through 4.
    /// </summary>
    public void Selected_Ball_1()
    {
        SelectedSkin = 0;
    }
    public void Selected_Ball_2()
    {
        SelectedSkin = 1;
    }
    public void Selected_Ball_3()
    {
        SelectedSkin = 2;
    }
    public void Selected_Ball_4()
    {
        SelectedSkin = 3;
    }
    public void Selected_Ball_5()
    {
        SelectedSkin = 4;
    }
}
