/*
 * Turns up to two simultaneous touches into aiming for the two local players. The touch at index 0
 * is tracked through fid1 with pos1 and pos2, and the touch at index 1 through fid2 with pos3 and
 * pos4. A touch that begins left of world x 0 starts player one's aim, and one that begins right
 * of it starts player two's. While the touch moves, the drag direction picks which player turns,
 * and on release that player throws. Touches are not read while the game is paused.
 */
using UnityEngine;

public class Multi_Touch_System_K : MonoBehaviour
{
    private Vector2 pos1;
    private Vector2 pos2;
    private Vector2 pos3;
    private Vector2 pos4;
    private int fid1;
    private int fid2;
    /// <summary>
    /// firsttap and secondtap let the next touch at index 0 or 1 claim fid1 or fid2. They start
    /// true and are set again whenever any touch begins.
    /// </summary>
    bool firsttap;
    bool secondtap;
    bool secondtapUp;
    // Start is called before the first frame update
    void Start()
    {
        fid1 = -1;
        fid2 = -1;
        firsttap = true;
        secondtap = true;
        secondtapUp = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseGame.instance.isPaused)
        {
            return;
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            // Any new touch re-enables both claims, so both finger ids are read again by index in
            // this same frame.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                firsttap = true;
                secondtap = true;
            }

            Touch touch = Input.GetTouch(i);
            if (i == 0 && firsttap == true)
            {
                firsttap = false;
                fid1 = touch.fingerId;
            }
            if (i == 1 && secondtap == true)
            {
                secondtap = false;
                fid2 = touch.fingerId;
            }
            // A touch whose id matches neither fid1 nor fid2 is ignored.
            if (touch.fingerId == fid1)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    Vector3 touchpos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    pos1 = new Vector2(touchpos.x, touchpos.y);
                    pos2 = pos1;
                   // Example: a touch that begins at world x -4 shows player one's spear and sets
                   // isAiming; a touch at exactly 0 starts no aim.
                   if(pos1.x < 0 ) {

                       // Each return leaves the whole Update, so touches after this one are not
                       // handled this frame.
                       if(AimingVikingsPlayerOne.Instance.is_Dead) return;

                        if (AimingVikingsPlayerOne.Instance.isAiming == false)
                        {
                            AimingVikingsPlayerOne.Instance.isAiming = true;
                        }
                        AimingVikingsPlayerOne.Instance.spear.SetActive(true);
                    } else if (pos1.x > 0 ) {

                       if(AimingVikingsPlayerTwo.Instance.is_Dead) return;

                        if (AimingVikingsPlayerTwo.Instance.isAiming == false)
                        {
                            AimingVikingsPlayerTwo.Instance.isAiming = true;
                        }
                        AimingVikingsPlayerTwo.Instance.spear.SetActive(true);
                    }

                }
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    Vector3 touchpos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);

                    pos2 = new Vector2(touchpos.x, touchpos.y);

                      // The player is chosen by drag direction, not by where the touch began.
                      // Dragging left from x -4 to -7 rotates player one, dragging right rotates
                      // player two, and no horizontal change does nothing.
                      if(pos1.x > pos2.x) {
                        if(AimingVikingsPlayerOne.Instance.is_Dead) return;

                        // That player's isAiming must already have been set by a Began touch;
                        // otherwise the move is ignored.
                        if (AimingVikingsPlayerOne.Instance.isAiming == false)
                            return;
                        
                        AimingVikingsPlayerOne.Instance.RotateAiming(pos1, pos2);
                    }
                      else if(pos1.x < pos2.x) {
                         if(AimingVikingsPlayerTwo.Instance.is_Dead) return;

                        if (AimingVikingsPlayerTwo.Instance.isAiming == false)
                            return;
                        
                        AimingVikingsPlayerTwo.Instance.RotateAiming(pos1, pos2);
                    }

                }
                // Release uses the last Moved position, so a touch that never moved keeps pos2
                // equal to pos1 and launches nothing.
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                     if(pos1.x > pos2.x) {

                       if(AimingVikingsPlayerOne.Instance.is_Dead) return;

                        if (AimingVikingsPlayerOne.Instance.isAiming == false)
                            return;
                        
                        // isAiming is cleared before LaunchSpear, so the next throw needs a fresh
                        // touch to start aiming again.
                        AimingVikingsPlayerOne.Instance.isAiming = false;
                        AimingVikingsPlayerOne.Instance.LaunchSpear();

                    }
                    else if(pos1.x < pos2.x) {

                       if(AimingVikingsPlayerTwo.Instance.is_Dead) return;

                        if (AimingVikingsPlayerTwo.Instance.isAiming == false)
                            return;
                        
                        AimingVikingsPlayerTwo.Instance.isAiming = false;
                        AimingVikingsPlayerTwo.Instance.LaunchSpear();
                    
                    }
                    // Ending the first finger frees both claims, while ending the second frees
                    // only its own.
                    firsttap = true;
                    secondtap = true;

                }
            }
            // Handled the same way as the first finger, with pos3 as the start point and pos4 as
            // the current point.
            if (touch.fingerId == fid2)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    Vector3 touchpos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    pos3 = new Vector2(touchpos.x, touchpos.y);
                    pos4 = pos3;
                    if(pos3.x < 0 ) {
                        if(AimingVikingsPlayerOne.Instance.is_Dead) return;

                        if (AimingVikingsPlayerOne.Instance.isAiming == false)
                        {
                            AimingVikingsPlayerOne.Instance.isAiming = true;
                        }
                        AimingVikingsPlayerOne.Instance.spear.SetActive(true);
                    } else if (pos3.x > 0 ) {
                        if(AimingVikingsPlayerTwo.Instance.is_Dead) return;

                        if (AimingVikingsPlayerTwo.Instance.isAiming == false)
                        {
                            AimingVikingsPlayerTwo.Instance.isAiming = true;
                        }
                        AimingVikingsPlayerTwo.Instance.spear.SetActive(true);
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    Vector3 touchpos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);

                    pos4 = new Vector2(touchpos.x, touchpos.y);

                       if(pos3.x > pos4.x) {

                        if(AimingVikingsPlayerOne.Instance.is_Dead) return;

                        if (AimingVikingsPlayerOne.Instance.isAiming == false)
                            return;
              
                        AimingVikingsPlayerOne.Instance.RotateAiming(pos3, pos4);

                    } else if(pos3.x < pos4.x) {

                        if(AimingVikingsPlayerTwo.Instance.is_Dead) return;

                        if (AimingVikingsPlayerTwo.Instance.isAiming == false)
                            return;
                        
                        AimingVikingsPlayerTwo.Instance.RotateAiming(pos3, pos4);                   
                    }

                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                     if(pos3.x > pos4.x) {

                        if(AimingVikingsPlayerOne.Instance.is_Dead) return;

                        if (AimingVikingsPlayerOne.Instance.isAiming == false)
                            return;
                        
                        AimingVikingsPlayerOne.Instance.isAiming = false;
                        AimingVikingsPlayerOne.Instance.LaunchSpear();
                    }
                    else if(pos3.x < pos4.x) {

                        if(AimingVikingsPlayerTwo.Instance.is_Dead) return;
                        
                        if (AimingVikingsPlayerTwo.Instance.isAiming == false)
                            return;
                        AimingVikingsPlayerTwo.Instance.isAiming = false;
                        AimingVikingsPlayerTwo.Instance.LaunchSpear();

                    }
                    secondtap = true;
                       
                }

            }
        }

    }
}
