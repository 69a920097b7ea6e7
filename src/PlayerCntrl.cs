/*
 * Moves the player paddle up and down by velocity, using the w/s keys or the on-screen button
 * flags, and stops near y ±3.69.
 */
using UnityEngine;

public class PlayerCntrl : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed;
    bool isUp, isDown;
    void Start()
    {
        speed = 8f;
        rb = GetComponent<Rigidbody2D>();
    }
    void FixedUpdate()
    {
        PlayerPositionPC();
    }
    public void PlayerPositionPC()
    {
        // Up wins when both are held. Once y reaches a limit, that branch is skipped, so the
        // paddle stops unless the opposite direction is held.
        if((Input.GetKey("w") || isUp) && transform.position.y < 3.69f)
        {
            rb.velocity = Vector2.up * speed;
        }
        else if((Input.GetKey("s") || isDown) && transform.position.y > -3.69f)
        {
            rb.velocity = Vector2.down * speed;
        }
        else
        {
            rb.velocity = Vector2.zero;
        }
    }
    public void Up()
    {
        isUp = true;
    }
    public void Down()
    {
        isDown = true;
    }
    public void notUp()
    {
        isUp = false;
    }
    public void notDown()
    {
        isDown = false;
    }
}
