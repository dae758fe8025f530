/*
 * Holds per-match player flags and runs the single-player game-over sequence. PlayerDead marks the
 * death, and one second of scaled time later GameOver hands the result to ScoreController, hides
 * the play interface and saves the inventory.
 */
using UnityEngine;

public class SingleGameController_1 : MonoBehaviour
{
   
	public static SingleGameController_1 instance {get;private set;}
   
    public bool isPlayerDead;
    public bool isGameOver;

    public GameObject Canvas;
    public GameObject Skills_Canvas;
    public GameObject PausePanel;
    public GameObject ScoreText;

    public Transform camera_trs;

    public GameObject player;
    public bool is_helmet_on_player = false;
    public bool use_helmet_with_gold_bonus = false;
    public bool use_helmet_with_aim = false;
    public int gold_bonus_count = 0;

    public bool firs_enemy_was_killed = false;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Each match start clears the exit flag set by PauseGame and resets the per-match
        // statistics.
        GlobalVariables.is_exit_or_reload = false;
        Player_statistics.ResetStatistics();  

        FloatingTextController.GetCanvas();
    }

    public void PlayerDead()
    {
        isPlayerDead = true;
        // Invoke waits on scaled time, so the game over is held back while the game is paused.
        Invoke("GameOver",1f);
    }

    void GameOver()
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.zenvero.pewnoy.CMD");
        jc.CallStatic("onGameOver");

        isGameOver = true;
        ScoreController.instance.ShowGameOverCanvas();
        Canvas.SetActive(false);
        Skills_Canvas.SetActive(false);
        PausePanel.SetActive(false);
        ScoreText.SetActive(false);

        GameInventoryPanel.instance.Hide();
        GameInventoryPanel.instance.SaveInventory();

        // Counts deaths that happen while firs_enemy_was_killed is still false.
        if(!firs_enemy_was_killed)
        {
            GlobalVariables.deaths_from_first_enemy_count++;
        }
    }

}
