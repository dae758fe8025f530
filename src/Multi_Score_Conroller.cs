/*
 * Keeps the two-player match score as hearts. Each point for one player hides the next heart of
 * the other, and five points end the match. Other objects call AddScore and AddHeart through the
 * static Instance, naming the player as "one" or "two". Multi_Spawn_Controller reads over_Game to
 * stop respawning. After the deciding point, detectWinner waits, makes sure the winner's character
 * exists, calls Winner and then opens the game-over canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Multi_Score_Conroller : MonoBehaviour
{
    public static Multi_Score_Conroller Instance;
    /// <summary>
    /// Each score counts the points a player has won, which equals the hearts the opponent has
    /// lost.
    /// </summary>
    private int score_One_Player = 0;
    private int score_Two_Player = 0;
    public GameObject[] heart_One_Player;
    public GameObject[] heart_Two_Player;
    public bool over_Game = false;

    /// <summary>
    /// These limits index the heart arrays up to 4, so each array needs at least five entries.
    /// </summary>
    int max_Hp_One_Player = 5;
    int max_Hp_Two_player = 5;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
       
    }

    void Update()
    {
    }

    public void AddScore(string player)
    {
        // Example: AddScore("one") with score_One_Player at 2 raises it to 3 and hides
        // heart_Two_Player[2]. Any other string changes no score but still runs the bonus roll and
        // the heart animation.
        if (player == "one")
        {
            score_One_Player++;
            heart_Two_Player[score_One_Player - 1].SetActive(false);
        }
        else if (player == "two")
        {
            score_Two_Player++;
            heart_One_Player[score_Two_Player - 1].SetActive(false);
        }
        // Only the point that ends the game starts the winner check. It waits 2 seconds, so the
        // final score is checked after the delay.
        if (!over_Game && (score_One_Player >= max_Hp_Two_player || score_Two_Player >= max_Hp_One_Player))
        {
            over_Game = true;
            StartCoroutine(detectWinner());
        }
        // About one point in four shows the bonus heart, and this includes the deciding point.
        if (Random.value <= 0.25f)
        {
            Bonus_Heart_MultiPlayer.Instance.VisibleHeart();
        }
        HeartAnimation();

    }

    /// <summary>
    /// Handles three outcomes: only player one reached the limit, only player two did, or both did.
    /// In each case the winner's character is spawned if it is absent, Winner is called, and the
    /// canvas appears two seconds later.
    /// </summary>
    IEnumerator detectWinner() {
        
        yield return new WaitForSeconds( 2f);

        if (score_One_Player >= max_Hp_Two_player && score_Two_Player < max_Hp_One_Player) {
            // If the winner has no live character, a new one is spawned and raised into place, and
            // the extra 2-second wait gives it time to arrive before Winner runs.
            if(!AimingVikingsPlayerOne.Instance) {

                GameObject gm = Instantiate(
                    Multi_Spawn_Controller.Instance.Player_One,
                     new Vector2(Random.Range(-21, -11), -21),
                     Quaternion.identity);

                Multi_Spawn_Controller.Instance.SetNewPosition(gm, 1);
                yield return new WaitForSeconds(2f);
            }

            if(AimingVikingsPlayerOne.Instance) AimingVikingsPlayerOne.Instance.Winner();
            over_Game = true;

            yield return new WaitForSeconds(2f);

            ScoreController.instance.ShowGameOverCanvasMutiplayer();

        }
        else if (score_Two_Player >= max_Hp_One_Player && score_One_Player < max_Hp_Two_player) {
            if(!AimingVikingsPlayerTwo.Instance) {
                GameObject gm = Instantiate(
                    Multi_Spawn_Controller.Instance.Player_Two,
                     new Vector2(Random.Range(21, 11), -21),
                     Quaternion.identity);

                Multi_Spawn_Controller.Instance.SetNewPosition(gm, 2);
                yield return new WaitForSeconds(2f);
            }

            if(AimingVikingsPlayerTwo.Instance) AimingVikingsPlayerTwo.Instance.Winner();
            over_Game = true;


            yield return new WaitForSeconds(2f);

            ScoreController.instance.ShowGameOverCanvasMutiplayer();
        }
       else if (score_One_Player >= max_Hp_Two_player && score_Two_Player >= max_Hp_One_Player)
        {
            
            // In the draw case, new characters are spawned only when both players are missing.
            if(!AimingVikingsPlayerTwo.Instance && !AimingVikingsPlayerOne.Instance){
                GameObject gm_1 = Instantiate(
                     Multi_Spawn_Controller.Instance.Player_One,
                     new Vector2(Random.Range(-21, -11), -21),
                     Quaternion.identity);

                Multi_Spawn_Controller.Instance.SetNewPosition(gm_1, 1);

                GameObject gm_2 = Instantiate(
                    Multi_Spawn_Controller.Instance.Player_Two,
                     new Vector2(Random.Range(21, 11), -21),
                     Quaternion.identity);

                Multi_Spawn_Controller.Instance.SetNewPosition(gm_2, 2);

                yield return new WaitForSeconds(2f);
            }
            
            if(AimingVikingsPlayerOne.Instance) AimingVikingsPlayerOne.Instance.Winner();
            if(AimingVikingsPlayerTwo.Instance) AimingVikingsPlayerTwo.Instance.Winner();
            over_Game = true;

            yield return new WaitForSeconds(2f);
            ScoreController.instance.ShowGameOverCanvasMutiplayer();

        }

    }
    /// <summary>
    /// Undoes one of the opponent's points. AddHeart("one") with score_Two_Player at 3 reactivates
    /// heart_One_Player[2] and lowers the score to 2; at zero nothing changes.
    /// </summary>
    public void AddHeart(string player)
    {
        Debug.Log(player+ " Player");
        if (player == "one")
        {

           
            Debug.Log("1111");
            if (score_Two_Player != 0)
            {
                heart_One_Player[score_Two_Player - 1 ].SetActive(true);
                score_Two_Player--;
            }
        }
        else if (player == "two")
        {

           
            Debug.Log("2222");
            if (score_One_Player != 0)
            {
                heart_Two_Player[score_One_Player - 1 ].SetActive(true);
                score_One_Player--;
            }
        }
        HeartAnimation(); 
    }

    /// <summary>
    /// A side's last heart animates only while its owner is one point from losing, at an opponent
    /// score of 4; any other score turns the animator off.
    /// </summary>
    void HeartAnimation()
    {
        if (score_One_Player == 4)
        {
            heart_Two_Player[4].GetComponent<Animator>().enabled = true;
        }
        else
        {
            heart_Two_Player[4].GetComponent<Animator>().enabled = false;
        } 

        if (score_Two_Player == 4)
        {
            heart_One_Player[4].GetComponent<Animator>().enabled = true;
        }
        else
        {
            heart_One_Player[4].GetComponent<Animator>().enabled = false;
        }
    }
}
