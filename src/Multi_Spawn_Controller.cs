/*
 * Spawns the two players' characters and decides where they appear. Each respawn waits, then,
 * unless the match is over, creates the character low on its own side. It then either tweens the
 * character up to a random height or, from the seventh spawn on and with even odds, starts a block
 * level: a random block prefab is placed and SpawnBlocked is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Multi_Spawn_Controller : MonoBehaviour
{
    public static Multi_Spawn_Controller Instance;
    public GameObject Player_One;
    public GameObject Player_Two;
    public GameObject[] blocks;

    GameObject block;
    public delegate void Spawn();
    public static event Spawn SpawnBlocked;

    /// <summary>
    /// Both players share this counter, which rises before each delay; the two spawns in Start
    /// bring it to 2.
    /// </summary>
    int countSpawn = 0;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        SpawnOne(0);
        SpawnTwo(0);
    }

    public void SpawnOne( float timeDelay = 1) {
        StartCoroutine(RespawnOnePlayer(timeDelay));
    }

    public void SpawnTwo( float timeDelay = 1) {
        StartCoroutine(RespawnTwoPlayer(timeDelay));
    }

    public IEnumerator RespawnOnePlayer(float timeDelay ) {

        countSpawn++;

        yield return new WaitForSeconds(timeDelay);
        // over_Game is checked after the delay, so a respawn queued before the match ended creates
        // no character.
        if ( !Multi_Score_Conroller.Instance.over_Game ) {
            GameObject gm = Instantiate(Player_One, new Vector2(Random.Range(-21, -11), -21), Quaternion.identity);
            if ( Random.value <= 0.5f && countSpawn >= 7) {
                gm.GetComponent<AimingVikingsPlayerOne>().IsBlockLevel = true;
                SpawnBlock();
            }
            else {
                SetNewPosition(gm, 1);
            }
        }

       
    }
    public IEnumerator RespawnTwoPlayer(float timeDelay)
    {

        countSpawn++;

        yield return new WaitForSeconds(timeDelay);
        if ( !Multi_Score_Conroller.Instance.over_Game ) {
            GameObject gm = Instantiate(Player_Two, new Vector2(Random.Range(21, 11), -21), Quaternion.identity);
            if ( Random.value <= 0.5f && countSpawn >= 7) {
                gm.GetComponent<AimingVikingsPlayerTwo>().IsBlockLevel = true;
                SpawnBlock();
            }
            else {
                SetNewPosition(gm, 2);
            }
        }


    }

   /// <summary>
   /// Only one block exists at a time, because the previous one is destroyed first.
   /// </summary>
   public void SpawnBlock() {

        if(block != null ) {
            Destroy(block);
        }

        SpawnBlocked();

        block =  Instantiate(blocks[Random.Range(0, blocks.Length)], new Vector2(0f, -17.35f), Quaternion.identity);

    }

    /// <summary>
    /// Also clears any block, so a normal spawn ends a block level; the player argument does not
    /// change the result. The Y target is a random whole number from -13 to 5.
    /// </summary>
    public void SetNewPosition(GameObject gm , int player) {

        if(block != null ) {
            Destroy(block);
        }
        gm.transform.DOMoveY(Random.Range(-13, 6), 0.5f).SetEase(Ease.Linear);
    }


}
