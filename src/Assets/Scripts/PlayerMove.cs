/*
 * Animates walking by switching between two leg objects, one for walking and one for standing,
 * while a movement key is held. A single countdown field, timeBetweenStates, is shared by all four
 * keys. W toggles the legs on a fast half-second rhythm, while A, S and D alternate every five
 * seconds. Releasing any of these keys shows the standing legs again.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public GameObject legsWalk;
    public GameObject legsStill;
    /// <summary>
    /// The one countdown for all keys. Holding two keys subtracts the frame time twice per frame.
    /// </summary>
    public float timeBetweenStates = 10f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.W))
        {
            timeBetweenStates -= Time.deltaTime;
            // With a start value of 10, holding W shows the walking legs from 9.5 to 9. At 9 the
            // standing legs come back and one second is added, returning the value to about 10, so
            // each state lasts 0.5 s.
            if(timeBetweenStates <= 9.5f)
            {
                legsWalk.SetActive(true);
                legsStill.SetActive(false);
            }
            // If A, S or D left the timer below 9, both branches pass in the same frame. The
            // standing legs win, and the value rises by 1 each frame until it is above 9 again.
            if(timeBetweenStates <= 9f)
            {
                legsStill.SetActive(true);
                legsWalk.SetActive(false);
                timeBetweenStates++;
            }
        }
        if(Input.GetKeyUp(KeyCode.W))
        {
            legsStill.SetActive(true);
            legsWalk.SetActive(false);
        }

        if(Input.GetKey(KeyCode.A))
        {
            timeBetweenStates -= Time.deltaTime;
            // For A, S and D the walking legs show from 5 down to 0. The standing legs then return
            // and 10 is added, giving a 10-second cycle.
            if(timeBetweenStates <= 5f)
            {
                legsWalk.SetActive(true);
                legsStill.SetActive(false);
            }
            if(timeBetweenStates <= 0f)
            {
                legsStill.SetActive(true);
                legsWalk.SetActive(false);
                timeBetweenStates += 10f;
            }
        }
        if(Input.GetKeyUp(KeyCode.A))
        {
            legsStill.SetActive(true);
            legsWalk.SetActive(false);
        }

        if(Input.GetKey(KeyCode.S))
        {
            timeBetweenStates -= Time.deltaTime;
            if(timeBetweenStates <= 5f)
            {
                legsWalk.SetActive(true);
                legsStill.SetActive(false);
            }
            if(timeBetweenStates <= 0f)
            {
                legsStill.SetActive(true);
                legsWalk.SetActive(false);
                timeBetweenStates += 10f;
            }
        }
        if(Input.GetKeyUp(KeyCode.S))
        {
            legsStill.SetActive(true);
            legsWalk.SetActive(false);
        }

        if(Input.GetKey(KeyCode.D))
        {
            timeBetweenStates -= Time.deltaTime;
            if(timeBetweenStates <= 5f)
            {
                legsWalk.SetActive(true);
                legsStill.SetActive(false);
            }
            if(timeBetweenStates <= 0f)
            {
                legsStill.SetActive(true);
                legsWalk.SetActive(false);
                timeBetweenStates += 10f;
            }
        }
        if(Input.GetKeyUp(KeyCode.D))
        {
            legsStill.SetActive(true);
            legsWalk.SetActive(false);
        }
    }
}
