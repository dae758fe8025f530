/*
 * Keeps the current and best score for a single-player match and builds the game-over panel. Each
 * score is held as two ints whose sum is the real value, and the best pair is stored in
 * PlayerPrefs under b_qar and b_qar_k after any older best_score entry is moved over. At game over
 * it reports the score, updates the best, fills the mini statistics and then slides in one of two
 * reward buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ScoreController : MonoBehaviour
{
    public static ScoreController instance { get; private set; }

    public GameObject GameOverCanvas;

    public Text score_text_in_game, score_text_in_game_over_panel, best_score_text;
    public Text headshots_count_text, shot_down_apples_count_text, released_arrows_count_text, money_count_text, accuracy_text;

    /// <summary>
    /// Starts at a random value from -100 to -11 and is raised by AddPoint; only its sum with qar_k
    /// is the score.
    /// </summary>
    int qar;
    public int qar_k;

    public int b_qar;
    public int b_qar_k;

    float startTime;

    public Leaderboard leader_board;


    [Header("Share")]
    public GameObject share_button;
    public RectTransform share_right;
    public RectTransform new_high_score;

    

    [Header("Money")]
    public RectTransform money;
    public RectTransform rewarted_button;
    public RectTransform Rewarted_button_20_coins;
    bool coins_less_20 = false;


    public GameObject scoreOne;
    public GameObject scoreTwo;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        GameOverCanvas.SetActive(false);

        // Random.Range with ints excludes the upper bound, and qar_k cancels the offset: qar -37
        // and qar_k 37 show 0, and five points later -32 plus 37 shows 5.
        qar = UnityEngine.Random.Range(-100, -10);
        qar_k = -qar;

        if (!PlayerPrefs.HasKey("b_qar"))              // если раньше еще не была создана переменная для счета
        {
            if (PlayerPrefs.HasKey("best_score"))               // если раньше был представлен best_score в стандартной сохраняемой переменной
            {
                b_qar = PlayerPrefs.GetInt("best_score");       // берем значение best_score и применяем к порождаемой переменной b_qar
                PlayerPrefs.SetInt("b_qar", b_qar);

                PlayerPrefs.SetInt("b_qar_k", 0);          // записывем к переменной b_qar_k - значение 0

                PlayerPrefs.DeleteKey("best_score");

                // The leaderboard gets the migrated score with the b_qar_k field as it stands,
                // since that field is only read from PlayerPrefs below.
                leader_board.IncludeScoreInLeaderboard(b_qar, b_qar_k);
            }
            else                                                    // если раньше не был представлен best_score в стандартной сохраняемой переменной
            {                                                       // просто записываем значение 0
                PlayerPrefs.SetInt("b_qar", 0);                     
                PlayerPrefs.SetInt("b_qar_k", 0);
            }
        }
        // Runs in every case, so after migration or first setup the fields hold the stored pair.
        b_qar = PlayerPrefs.GetInt("b_qar");                        
        b_qar_k = PlayerPrefs.GetInt("b_qar_k");
        best_score_text.text = "best: " + (b_qar + b_qar_k);
        
    }

    public void AddPoint()
    {
        qar++;

        UpdateScoreCount();
    }

    void UpdateScoreCount()
    {
        score_text_in_game.text = "" + (qar + qar_k);
    }

    public void ShowGameOverCanvas()
    {
        GameOverCanvas.SetActive(true);

        score_text_in_game_over_panel.text = "Score: " + (qar + qar_k);
        My_GoogleAnalytics.Instance.Send_Score(qar + qar_k);
        
        // The best score is updated before ShowMiniStatistic so the totals it records include a
        // new record from this match.
        UptadeBestScore();
        ShowMiniStatistic();
        ShowRewartedButton();
    }

    public void ShowGameOverCanvasMutiplayer()
    {
        GameOverCanvas.SetActive(true);

        scoreOne.SetActive(false);
        scoreTwo.SetActive(false);

        PauseGame.instance.gameObject.SetActive(false);
    }

    void UptadeBestScore()
    {
        // Strictly greater, so matching the best does not rewrite it, submit it to the leaderboard
        // or trigger the video call.
        if ((qar + qar_k) > (b_qar + b_qar_k))
        {
            b_qar = qar;
            b_qar_k = qar_k;
            
            PlayerPrefs.SetInt("b_qar", b_qar);
            PlayerPrefs.SetInt("b_qar_k", b_qar_k);
            best_score_text.text = "Best: " + (b_qar + b_qar_k);

            leader_board.IncludeScoreInLeaderboard(b_qar, b_qar_k);

            share_button.SetActive(false);

            using AndroidJavaClass jc = new AndroidJavaClass("com.zenvero.pewnoy.CMD");
            jc.CallStatic("onShowVideo", "UptadeBestScore");
        }
    }


    void ShowMiniStatistic()
    {
        headshots_count_text.text = "x " + Player_statistics.headshots_count;
        shot_down_apples_count_text.text = "x " + Player_statistics.apples_count;
        released_arrows_count_text.text = "x " + Player_statistics.arrows_count;
        // Money shown is money_count plus money_count_offset; the same sum is used wherever money
        // is displayed or checked here.
        money_count_text.text = "" + (GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset);
        accuracy_text.text = " " + Player_statistics.GetAccuracy() + "%";

        Player_statistics.SetTotalValues(GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset, 
                                         b_qar + b_qar_k);
    }

    void ShowRewartedButton()
    {
        // Nothing appears unless a reward video is loaded and the money total is not negative. The
        // money label then slides into place, and when that tween ends one of two buttons scales
        // in, chosen by whether the total reaches 20.
        if (Start_Admob.Instance.RewardVideoIsLoaded() && 
            (GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset) >= 0)
        {
            if ((GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset) >= 20)
            {
                My_GoogleAnalytics.Instance.We_Showed_Button_Reward(true);
                money.DOAnchorPos(new Vector2(-12f, -43.2f), 0.5f).SetEase(Ease.OutBounce).OnComplete(() => ShowRewardButton());
                
                coins_less_20 = false;
            }
            else
            {
                My_GoogleAnalytics.Instance.We_Showed_Button_Reward(false);
                money.DOAnchorPos(new Vector2(-12f, -43.2f), 0.5f).SetEase(Ease.OutBounce).OnComplete(() => ShowRewardButton20coins());

                coins_less_20 = true;
            }
        }
    }

    public void ShowRewardVideo()
    {
        Start_Admob.Instance.ShowRewardVideo();
    }

    void ShowRewardButton()
    {
        rewarted_button.DOScale(1, 0.5f).SetEase(Ease.OutBounce);
    }


    void ShowRewardButton20coins()
    {
        Rewarted_button_20_coins.DOScale(1, 0.5f).SetEase(Ease.OutBounce);
    }


    /// <summary>
    /// AddMoney and MinusMoney do the same thing: grow the money label to 1.2 scale and rewrite its
    /// text from the current total.
    /// </summary>
    void AddMoney()
    {
        money.DOScale(1.2f, 0.5f).SetEase(Ease.OutBounce);
        money_count_text.text = string.Empty + (GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset);
    }

    void MinusMoney()
    {
        money.DOScale(1.2f, 0.5f).SetEase(Ease.OutBounce);
        money_count_text.text = string.Empty + (GameInventoryPanel.instance.money_count + GameInventoryPanel.instance.money_count_offset);
    }
}
