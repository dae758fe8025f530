/*
 * Controls pausing during a match by toggling the pause panel, shading, score and pause button
 * together with Time.timeScale, and reports pause, resume and replay to an Android class through
 * static Java calls. Escape and loss of focus both lead into Pause, and a second Escape while
 * paused leaves through Exit2. It also drives the sound, music and background buttons, turning the
 * shared GlobalVariables flags into sprites and music playback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PauseGame : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened PauseGame is the one other scripts reach.
    /// </summary>
    public static PauseGame instance { get; private set; }

    public GameObject pause_panel;
    public GameObject Shading;
    public GameObject score_text, score_text_two, pause_button;
    public bool isPaused;

    [Header("Sound")]
    public Image sound_img;
    public Sprite sound_on, sound_off;

    [Header("Music")]
    public Image music_img;
    public Sprite music_on, music_off;


    public Text background_text;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        instance = this;
    }


    void Start()
    {
        SwitchSetting();
    }

    /// <summary>
    /// Toggles on isPaused: each call flips between the paused and running layouts, so two calls
    /// restore the game.
    /// </summary>
    public void Pause()
    {
        if (!isPaused)
        {
            using AndroidJavaClass jc = new AndroidJavaClass("com.zenvero.pewnoy.CMD");
            jc.CallStatic("onGamePause");

            isPaused = true;
            

            pause_panel.SetActive(true);
            Shading.SetActive(true);
            score_text.SetActive(false);

            // The second score object is optional; Unity's object truth test skips it when it is
            // unassigned or destroyed.
            if (score_text_two)
            {
                score_text_two.SetActive(false);
            }

            pause_button.SetActive(false);

            // A timeScale of 0 stops scaled time, so physics, Invoke and scaled tweens halt until
            // resume sets it back to 1.
            Time.timeScale = 0f;
        }
        else
        {
            using AndroidJavaClass jc = new AndroidJavaClass("com.zenvero.pewnoy.CMD");
            jc.CallStatic("onGameResume");

            isPaused = false;

            pause_panel.SetActive(false);
            Shading.SetActive(false);

            score_text.SetActive(true);
            if (score_text_two)
            {
                score_text_two.SetActive(true);
            }

            pause_button.SetActive(true);


            Time.timeScale = 1;

        }
    }

    /// <summary>
    /// Sets the pause state from its argument instead of toggling, and makes no Android call,
    /// unlike Pause.
    /// </summary>
    public void Pause_if_invitation(bool pause)
    {
        if (pause)
        {
            isPaused = true;


            pause_panel.SetActive(true);
            Shading.SetActive(true);
            score_text.SetActive(false);

            if (score_text_two)
            {
                score_text_two.SetActive(false);
            }

            pause_button.SetActive(false);

            // Time is kept running for one second before it is frozen, so panel tweens can play.
            // The delayed call runs on scaled time, which is still 1 when it is scheduled, and
            // freezes nothing if the game was resumed in that second.
            Time.timeScale = 1;

            DOVirtual.DelayedCall(1, () => { if (isPaused) Time.timeScale = 0;});
        }
        else
        {
            isPaused = false;

            pause_panel.SetActive(false);
            Shading.SetActive(false);

            score_text.SetActive(true);
            if (score_text_two)
            {
                score_text_two.SetActive(true);
            }

            pause_button.SetActive(true);


            Time.timeScale = 1;

            Debug.Log("<<<<<<< ------ Сработал 4444 --- >>>>>>> ");
        }
    }


    /// <summary>
    /// Prepares a replay without loading a scene itself: it marks the exit, saves the weapons,
    /// counts another level load and restores time so the next scene does not start frozen.
    /// </summary>
    public void Reload()
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.zenvero.pewnoy.CMD");
        jc.CallStatic("onPlayAgain");

        GlobalVariables.is_exit_or_reload = true;
        GameInventoryPanel.instance.player_weapons.SaveWeapons();
        Assets.All_Scripts.Status_Scene.Inst.count_load_level1_scene++;
         Time.timeScale = 1;
    }

    /// <summary>
    /// Sends the same replay notice and raises the same counter as Reload, but sets no exit flag
    /// and saves no weapons.
    /// </summary>
    public void ReloadTwoPlayer()
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.zenvero.pewnoy.CMD");
        jc.CallStatic("onPlayAgain");

        Assets.All_Scripts.Status_Scene.Inst.count_load_level1_scene++;
         Time.timeScale = 1;
    }

    public void Exit()
    {
        GlobalVariables.is_exit_or_reload = true;
        GameInventoryPanel.instance.player_weapons.SaveWeapons();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Unlike Exit, this also loads the level0 scene after saving; Escape while paused leads here.
    /// </summary>
    public void Exit2()
    {
        GlobalVariables.is_exit_or_reload = true;
        GameInventoryPanel.instance.player_weapons.SaveWeapons();
        Time.timeScale = 1;
        SELNONO_ScenesLoader.Instance.Load_Scene("level0", true);
    }

    public void ExitTwoPlayer()
    {
        Time.timeScale = 1;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isPaused)
            {
                Pause();
            }
            else
            {
                Exit2();
            }
        }
    }

    /// <summary>
    /// Pauses when the app loses focus; regaining focus does not resume, so the player has to
    /// unpause.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus && !isPaused)
            Pause();
    }

    /// <summary>
    /// Syncs the button sprites with the global sound and music flags; music is started only when
    /// it is not already playing and GlobalVariables.is_music_paused is false, and it is stopped
    /// when music is off.
    /// </summary>
    void SwitchSetting()
    {
        if (GlobalVariables.sound)
        {
            sound_img.sprite = sound_on;
        }
        else
        {
            sound_img.sprite = sound_off;
        }

        if (GlobalVariables.music)
        {
            music_img.sprite = music_on;
            if (!BackgroundMusic.Instance.audio.isPlaying && !GlobalVariables.is_music_paused)
            {
                BackgroundMusic.Instance.PlayMusic();
            }
        }
        else
        {
            music_img.sprite = music_off;
            BackgroundMusic.Instance.StopMusic();
        }
    }

    public void Sound()
    {
        GlobalVariables.sound = !GlobalVariables.sound;
        SwitchSetting();
    }

    public void Music()
    {
        GlobalVariables.music = !GlobalVariables.music;
        SwitchSetting();
    }

    /// <summary>
    /// Both branches send the same Android call and differ only in the label, which reads off for
    /// background 0 and shows the id otherwise; id 2 gives bg, a line break, then 2.
    /// </summary>
    public void ChangeBackGround()
    {
        Background.instance.ChangeBackground();

        if(GlobalVariables.background_id == 0)
        {
            using AndroidJavaClass jc = new AndroidJavaClass("com.zenvero.pewnoy.CMD");
            jc.CallStatic("onHideBanner");

            background_text.text = "bg\noff";
        }
        else
        {
            using AndroidJavaClass jc = new AndroidJavaClass("com.zenvero.pewnoy.CMD");
            jc.CallStatic("onHideBanner");

            background_text.text = "bg\n" + GlobalVariables.background_id;
        }
    }
}
