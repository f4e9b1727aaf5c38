/*
 * Slides an object sideways back and forth after a three-second start delay, pausing for three
 * seconds at each end before reversing.
 */
using UnityEngine;

public class ChainMove : MonoBehaviour
{
    int moveDirection;
    float moveSpeed;
    bool moving;
    float waitTime;
    float boundary;
    float leftSide, rightSide;
    bool active;
    // Use this for initialization
    void Start()
    {
        moveDirection = 1;
        moveSpeed = 1f;
        waitTime = 3;
        moving = true;
        boundary = 3.76f;
        Invoke("Activate", 3);
        active = false;
        
    }

    // Update is called once per frame
    void Update()
    {
        if(moving && active)
        {
            transform.position += new Vector3(moveDirection*moveSpeed*Time.deltaTime, 0, 0);
            // The half-width is childCount * 0.72 / 2, so five children put the edges 1.8 units
            // either side of the centre. The right stop is x = 0 and the left stop is -3.76.
            leftSide = transform.position.x - transform.childCount*0.72f/2;
            rightSide = transform.position.x + transform.childCount*0.72f/2;
            if((rightSide > 0 && moveDirection == 1) || (leftSide < -boundary && moveDirection == -1))
            {
                moving = false;
                Invoke("Move", waitTime);
            }
        }

    }

    void Move()
    {
        moving = true; 
        moveDirection *= -1;
    }

    void Activate()
    {
        active = true;
    }
}
