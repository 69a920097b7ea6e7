/*
 * Runs one match against the bot. Each physics step it counts down a serve delay, sets the ball's
 * velocity, scores a point when the ball passes x ±9, ends the match at five points and drops
 * fading trail markers. Collision callbacks flip the ball's direction, speed it up and tell
 * BotCntrl through BotP whether to chase. TimeSec is the shared countdown: Won_Lose resets it to
 * 5, and StartSpeeder reads it to decide when the ball may move.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallCntrl : MonoBehaviour
{
    private Rigidbody2D rb;
    public Vector2 direction;
    public Vector2 StartPositionBP, StartPositionPP, UpPos, DownPos;
    public float speed, secWay, TimeSec, firstSec;
    public GameObject Player, Bot, CoinPref, WayPref, PP, BP;
    public int BotPoint, PlayerPoint, StartSpeed;
    public Text BPtxt, PPtxt, Coinstxt, Instructiontxt;
    public BotCntrl BotC;
    public AudioSource Pong;
    private GameObject Coin, Way;
    public static int coins;
    /// <summary>
    /// Guards Winner so the end panels and sound fire only on its first call, while its reset of
    /// the ball repeats every step.
    /// </summary>
    private bool W;
    public MenuCntrl Menu;
    public GameObject LosePanel, WonPanel, EndPanel, PauseMenu; 
    void Start()
    {
        StartPositionBP = BP.transform.position;
        StartPositionPP = PP.transform.position;
        TimeSec = 5;
        secWay = 0.00001f;
        W = true;
        PauseMenu.SetActive(false);
        LosePanel.SetActive(false);
        WonPanel.SetActive(false);
        rb = GetComponent<Rigidbody2D>();
        // x is always positive, so each serve heads toward positive x; y may be anywhere in [-1,
        // 1].
        direction = new Vector2(Random.Range(0.5f, 1f), Random.Range(-1f, 1f));
        speed = 2f;
        firstSec = 3.5f;
    }

    void FixedUpdate()
    {
        if (firstSec > 0)
        {
            firstSec -= Time.deltaTime;
        }
        instruction();
        StartSpeeder();
        // While the countdown runs, the paddles are pinned to their start positions and the
        // scores' alpha follows the remaining seconds, fading them out as it reaches 0.
        if (TimeSec > 0)
        {
            BP.transform.localScale = new Vector3(0.02f, 0.02f, 1f);
            PP.transform.localScale = new Vector3(0.02f, 0.02f, 1f);
            BP.transform.position = StartPositionBP;
            PP.transform.position = StartPositionPP;
            TimeSec -= Time.deltaTime;
            BPtxt.color = new Color(0, 0, 0, TimeSec);
            PPtxt.color = new Color(0, 0, 0, TimeSec);
        }
        else
        {
            BPtxt.color = new Color(0, 0, 0, 1f);
            BPtxt.transform.position = new Vector2(-0.8f, 4.25f);
            BPtxt.transform.localScale = new Vector2(0.01f, 0.01f);
            PPtxt.color = new Color(0, 0, 0, 1f);
            PPtxt.transform.position = new Vector2(0.8f, 4.25f);
            PPtxt.transform.localScale = new Vector2(0.01f, 0.01f);
        }
        BPtxt.text = BotPoint.ToString();
        PPtxt.text = PlayerPoint.ToString();

        // A StartSpeed of 0 holds the ball still. After Winner the direction is zero, and its
        // normalized form is also zero, so the ball stays stopped.
        rb.velocity = direction.normalized * speed * StartSpeed;

        if (transform.position.x > 9 || transform.position.x < -9)
        {
            Won_Lose();
        }
        if(BotPoint >= 5 || PlayerPoint >= 5)
        {
            Winner();
        }
        Coinstxt.text = "Money :" + coins.ToString();
        if (secWay != 0)
        {
            // This grows by 0.1 per second, so from 0.00001 it passes 0.02 after about 0.2 s and
            // spawns a marker. The 0 that Winner sets fails the check above, which stops the
            // trail.
            secWay += 0.1f * Time.deltaTime;
        }
        if (secWay > 0.02f)
        {
            Way = Instantiate(WayPref, new Vector3(transform.position.x, transform.position.y, 1f), Quaternion.identity);
            secWay = 0.00001f;
            Way.GetComponent<SpriteRenderer>().color = new Color(Random.Range(0.2f, 1f), 0, 0);
            Way.transform.localScale = new Vector2(0.7f, 0.7f);
        }
        
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Hitting the player sends the ball back toward the bot and sets BotP so the bot starts
        // tracking; hitting the bot clears it.
        if(collision.gameObject.CompareTag("Player"))
        {
            direction.x = -direction.x;
            speed++;
            BotC.BotP = true;
            Volume();
        }
        if (collision.gameObject.CompareTag("Bot"))
        {
            direction.x = -direction.x;
            speed++;
            BotC.BotP = false;
            Pong.pitch = Random.Range(0.9f, 1.1f);
            Pong.Play();

            Volume();
        }
        if (collision.gameObject.CompareTag("TopWall") || collision.gameObject.CompareTag("ButtomWall"))
        {
            Pong.pitch = 0.9f;
            Pong.Play();
            direction.y = -direction.y;
        }
        if (collision.gameObject.CompareTag("Coin"))
        {
            Destroy(collision.gameObject);
            coins++;
            // Only the newest coin is kept, so Winner can destroy the one on screen.
            Coin = Instantiate(CoinPref, new Vector3(Random.Range(-6f, 6f), Random.Range(-4f, 4f), -1f), Quaternion.identity);
            Pong.pitch = 1.5f;
            Pong.Play();
        }

    }
    /// <summary>
    /// Resets for a new serve and awards the point by comparing the ball's x with the paddles.
    /// Beyond the player's x plus 1 scores for the bot; beyond the bot's x minus 1 scores for the
    /// player.
    /// </summary>
    void Won_Lose()
    {
        
        StartSpeed = 0;
        TimeSec = 5;
        rb.position = Vector2.zero;
        direction = new Vector2(Random.Range(0.5f, 1f), Random.Range(-1f, 1f));
        speed = 2f;
        Pong.pitch = 0.5f;
        Pong.Play();
        if (transform.position.x > Player.transform.position.x + 1f)
        {
           
            BotPoint++;
        }
        if (transform.position.x < Bot.transform.position.x - 1f)
        {
            
            PlayerPoint++;
        }
        
    }
    void Winner()
    {
        secWay = 0;
        if (BotPoint >= 5 && W == true)
        {
            LosePanel.SetActive(true);
            Destroy(Coin);
            EndPanel.SetActive(true);
            W = false;
            Pong.pitch = 0.5f;
            Pong.Play();
            EndPanel.GetComponent<Image>().color = new Color(1, 97 / 255f, 97 / 255f, 1);
        }
        else if(PlayerPoint >= 5 && W == true)
        {
            WonPanel.SetActive(true);
            Destroy(Coin);
            EndPanel.SetActive(true);
            W = false;
            Pong.pitch = 1.4f;
            Pong.Play();
            EndPanel.GetComponent<Image>().color = new Color(16 / 255f, 1, 1, 1);
        }
        Coinstxt.GetComponent<RectTransform>().transform.position = Vector3.zero;
        direction = Vector2.zero;
        // x stays 0, inside the ±9 bounds, so parking the ball here scores nothing.
        transform.position = new Vector2(0, 10);
        
    }
    /// <summary>
    /// The ranges overlap. At TimeSec 4.5 the result is 0, but at 3.5 both branches run and the
    /// later one sets 1, so the ball waits about one second. At or below 0 neither branch runs, and
    /// 1 remains.
    /// </summary>
    void StartSpeeder()
    {
        if (TimeSec > 3)
        {
            StartSpeed = 0;
            
        }
        if (TimeSec > 0 && TimeSec < 4f)
        {
            StartSpeed = 1;
            
        }
    }
    public void Again()
    {
        Application.LoadLevel(1);
        Time.timeScale = 1;
    }
    public void ExitPause()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }
    public void exitWinner()
    {
        // Banks the match's coins into the menu total and zeroes the static counter so they are
        // not added twice.
        Menu.Allcoins2 += coins;
        coins = 0;
        Application.LoadLevel(0);
        Time.timeScale = 1;
    }
    void Volume()
    {
        Pong.pitch = Random.Range(1f, 1.3f);
        Pong.Play();
    }
    public void Pause()
    {
        PauseMenu.SetActive(true);
        // A timeScale of 0 halts FixedUpdate, freezing the match until Continue or a scene load
        // restores 1.
        Time.timeScale = 0;
    }
    public void Continue()
    {
        PauseMenu.SetActive(false);
        Time.timeScale = 1;
    }
    void instruction()
    {
        if(firstSec <= 0)
        {
            Destroy(Instructiontxt);
        }
    }
}
