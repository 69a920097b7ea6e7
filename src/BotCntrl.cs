/*
 * Moves the bot paddle along x = -8 toward the ball's height while BallCntrl's BotP says the ball
 * is coming its way; Harder chooses how fast and how early it reacts.
 */
using UnityEngine;

public class BotCntrl : MonoBehaviour
{
    public Rigidbody2D rb;
    MenuCntrl Menu;
    public GameObject Ball;
    public bool BotP;
    public Vector2 StartP, FinishP;
    public float Progress, MaxY = 3.7f, MinY = -3.7f, speed, Harder, AIPx;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Harder values 0 to 4 set the step and AIPx, the ball x below which the bot moves; any
        // other value keeps the inspector settings.
        if (Harder == 0f)
        {
            speed = 0.001f;
            AIPx = -1f;
        }
        if (Harder == 1f)
        {
            speed = 0.005f;
            AIPx = 0f;
        }
        if (Harder == 2f)
        {
            speed = 0.02f;
            AIPx = 0f;
        }
        if (Harder == 3f)
        {
            speed = 0.09f;
            AIPx = -1f;
        }
        if (Harder == 4f)
        {
            speed = 0.2f;
            AIPx = 2;
        }
    }
    
    void FixedUpdate()
    {
        BotPosition();
        if(BotP == false)
        {
            Progress = 0f;
        }
     
    }
    void BotPosition()
    {
        if (BotP == true && Ball.transform.position.x < AIPx)
        {
            StartP = transform.position;
            // Lerping from the current position with a growing Progress covers a larger share each
            // step. With speed 0.02, Progress reaches 1 after 50 steps and the bot sits on its
            // target.
            transform.position = Vector2.Lerp(StartP, FinishP, Progress);
            if(MaxY < Ball.transform.position.y)
            {
                FinishP = new Vector2(-8, MaxY);
            }
            else if(MinY > Ball.transform.position.y)
            {
                FinishP = new Vector2(-8, MinY);
            }
            else
            {
                FinishP = new Vector2(-8, Ball.transform.position.y);
            }
            
            Progress += speed;
        }
    }
}
