/*
 * Moves a snake made of this object's children across a grid at a fixed interval. Each move
 * refreshes the segment list from the children, with child 0 as the head. It schedules each body
 * segment to take its predecessor's current position and moves the head one snap step. The head
 * must stay inside the area box and avoid every segment. Direction is re-rolled every
 * stepsTillChangeDirection + 1 moves, or sooner when the head is blocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnakeScript : MonoBehaviour {

    enum Direction { up, down, left, right, stay };
    private Direction direction = Direction.right;

    public Vector2 area;
    public float xSnapSize;
    public float ySnapSize;
    public float delay;
    public int stepsTillChangeDirection;
    private int currentSteps;

    private List<GameObject> snakeSegments;

    // Use this for initialization
    void Start () {
        snakeSegments = new List<GameObject>();
        // The first move comes 2 s after Start, then one every delay seconds.
        InvokeRepeating("move", 2, delay);
    }

    void updateSegments () {
        snakeSegments.Clear();
        foreach (Transform segment in transform) {
            snakeSegments.Add(segment.gameObject);
        }
    }

    private void move() {


        // Skips moves while time is paused.
        if (Time.deltaTime == 0)
            return;




        updateSegments();

        if (snakeSegments.Count == 0) {
            // With no children left, the repeating move is stopped for good.
            CancelInvoke();
            return;
        }

		for(int i = snakeSegments.Count-1; i>0; i--)
		{
            // Destinations are read now, before the head moves. The write is deferred by the
            // zero-second wait, so the head is checked against the segments' old positions.
            // Iterating from the tail means each segment takes where its predecessor was.
            StartCoroutine(moveSegment(snakeSegments[i], snakeSegments[i - 1].transform.position));
		}

        if (currentSteps == 0)
        {
            currentSteps = stepsTillChangeDirection;
            // Range(0, 4) yields up, down, left or right, never stay. With
            // stepsTillChangeDirection = 3, a new direction is picked on every fourth move.
            direction = (Direction) Random.Range(0,4);
        }
        else {
            currentSteps--;
        }
        moveHeadSegment();
    }

    private void moveHeadSegment(int tried = 0) {
        if (direction == Direction.up) {
            if (checkChosenDirection(new Vector2(snakeSegments[0].transform.position.x, snakeSegments[0].transform.position.y + ySnapSize))) {
                snakeSegments[0].transform.position = new Vector2(snakeSegments[0].transform.position.x, snakeSegments[0].transform.position.y + ySnapSize);
                return;
            }

        }
        else if (direction == Direction.down) {
            if (checkChosenDirection(new Vector2(snakeSegments[0].transform.position.x, snakeSegments[0].transform.position.y - ySnapSize)))
            {
                snakeSegments[0].transform.position = new Vector2(snakeSegments[0].transform.position.x, snakeSegments[0].transform.position.y - ySnapSize);
                return;
            }

        }
        else if (direction == Direction.right) {
            if (checkChosenDirection(new Vector2(snakeSegments[0].transform.position.x + xSnapSize, snakeSegments[0].transform.position.y)))
            {
                snakeSegments[0].transform.position = new Vector2(snakeSegments[0].transform.position.x + xSnapSize, snakeSegments[0].transform.position.y);
                return;
            }
        }
        else if (direction == Direction.left)
        {
            if (checkChosenDirection(new Vector2(snakeSegments[0].transform.position.x - xSnapSize, snakeSegments[0].transform.position.y)))
            {
                snakeSegments[0].transform.position = new Vector2(snakeSegments[0].transform.position.x - xSnapSize, snakeSegments[0].transform.position.y);
                return;
            }
        }


        // Once all four directions have failed the head is boxed in and stays where it is this step.
        tried |= 1 << (int)direction;
        // Bits 1, 2, 4 and 8 stand for up, down, left and right. A re-roll can pick a direction
        // already tried, and then it just sets the same bit again.
        if (tried == 15)
            return;
        direction = (Direction)Random.Range(0, 4);
        moveHeadSegment(tried);
    }

    private bool checkChosenDirection (Vector3 position) {
        // Rejects positions more than half the area from this object's center on either axis. With
        // an area of (10, 6), x may be up to 5 away and y up to 3.
        if (Mathf.Abs(transform.position.x - position.x) > area.x/2 || Mathf.Abs(transform.position.y - position.y) > area.y/2){
            return false;
        }
        foreach (GameObject go in snakeSegments)
        {
            // Vector3 == uses approximate equality, so a tiny float drift still counts as
            // occupied.
            if (position == go.transform.position)
            {
                return false;
            }
        }
        return true;
    }

	//The purpose of moveSegment is to move a snake part to the dest.
    private IEnumerator moveSegment(GameObject segment, Vector3 destination) {
        yield return new WaitForSeconds(0);
        if (segment == null)
            yield break;
        segment.transform.position = destination;
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, area);
    }
}
