/*
 * Shrinks a trail marker's scale by 1 per second and destroys it below 0.1, so a marker spawned at
 * 0.7 lasts about 0.6 s.
 */
using UnityEngine;

public class WayCntrl : MonoBehaviour
{
    BallCntrl BallCntrl;
    void Start()
    {
        
    }

    void Update()
    {
        transform.localScale = new Vector3(transform.localScale.x - 1f * Time.deltaTime, transform.localScale.y - 1f * Time.deltaTime, 1f);
        if (transform.localScale.x < 0.1f)
        {
            Destroy(gameObject);
        }
    }
}
