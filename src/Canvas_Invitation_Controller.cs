/*
 * Drives a persistent pop-up for incoming multiplayer invitations: one panel for a single
 * challenger and another for several pending invitations. Both panels slide in from start_pos to
 * the local origin with a bounce. The show and hide paths share status_run_panels, dim the screen
 * with Panel_Blocker, and pause the game only in the scene named level1. Button handlers hide the
 * panel, then load the Main scene or cancel, and call MultiplayerController after a one-second
 * delay. Each button flag is re-armed when its panel is shown, so repeated taps act once per
 * showing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.All_Scripts;

public class Canvas_Invitation_Controller : MonoBehaviour {
    public static Canvas_Invitation_Controller Instance { get; private set; }
    /// <summary>
    /// Keeps one instance alive across scene loads; any later copy destroys its own GameObject and
    /// leaves Instance pointing at the first.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    [SerializeField] private Text someone_text;
    [SerializeField] private Image someone_photo;
    [SerializeField] private GameObject Wait_plashka,Panel_Blocker;
    public Texture2D get_spt;
    public Sprite def_someone_photo;
    [SerializeField] private Text more_someone_text;
    [SerializeField] private GameObject Panel_More_inv;


    void Start () {
        // Shows the default picture until Change_Avatar supplies a real one.
        someone_photo.sprite = def_someone_photo;
	}

    /// <summary>
    /// Opens the single-invitation panel with a fixed name, without going through the multiplayer
    /// flow.
    /// </summary>
    public void test()
    {
        Show_Canvas_invitation(true,"11111");
    }   

    /// <summary>
    /// panel_1 holds the single invitation and panel_2 the multi-invitation notice; both move to
    /// start_pos when hidden and to the local origin when shown.
    /// </summary>
    public RectTransform panel_1;
    public RectTransform panel_2;
    public Vector2 start_pos;
    public Vector2 end_pos;

    /// <summary>
    /// One-shot guards for the buttons: each handler clears its flag on the first tap, and the
    /// matching show call sets it again.
    /// </summary>
    bool status_click_button_close = true;
    bool status_click_button_play = true;
    bool status_click_button_show_inv_more = true;
    bool status_click_button_close_inv_more = true;

    string def_someone_text = " challenges you!";
    string plus_someone_text = " challenges you!";

    /// <summary>
    /// True while no invitation panel is up. Both show methods read and write it, so while one
    /// panel is open, a show request of either kind falls into the hide branch instead.
    /// </summary>
    bool status_run_panels = true;
    public bool _status_run_panels { get { return status_run_panels; }  }
    /// <summary>
    /// Holds the delayed content reset scheduled by the last hide, so the next show can stop it.
    /// </summary>
    Tween reset_panel_1;

    public void Show_Canvas_invitation(bool stat, string nic_name)
    {
        // Only a show request made while no panel is up opens the panel; stat false, or stat true
        // while a panel is already open, runs the hide branch.
        if (stat && status_run_panels)
        {
            status_run_panels = false;
            Panel_Blocker.SetActive(!status_run_panels);
            Pause_if_single_player_scene(true);

            // A reset still pending from the last hide is done now, so it cannot clear this pop-up.
            reset_panel_1?.Kill();
            someone_photo.sprite = def_someone_photo;

            // A null name passes this test, but Get_12_Chars returns an empty string for it,
            // leaving just the suffix. A 15-character name keeps its first 9 characters plus
            // "...".
            if (nic_name != string.Empty){
                someone_text.text = Get_12_Chars(nic_name)+ plus_someone_text;
            }
            else{
                someone_text.text = def_someone_text;
            }

            panel_1
                .DOLocalMove(Vector2.zero, 0.2f, false)
                .SetEase(Ease.OutBounce);

            Debug.Log("<<<<<<<<<<<<<< ПриШОЛ запрос в сам ИНВИТ >>>>>>>>>>>>>>>");
            status_click_button_close = true;
            status_click_button_play = true;

            // The sound starts 0.2 seconds later, when the 0.2-second slide-in has finished.
            DOVirtual.DelayedCall(0.2f, () => {
                this.GetComponent<AudioSource>().Play(); });
        }
        else
        {
            status_run_panels = true;
            Panel_Blocker.SetActive(!status_run_panels);
            Pause_if_single_player_scene(false);

            // Normal speed is restored here even outside level1, where the pause call does
            // nothing.
            Time.timeScale = 1;
            Show_plashka_waiting(false);

            panel_1
                .DOLocalMove(start_pos, 0.2f, false)
                .SetEase(Ease.OutBounce);

            // Content is cleared 1.5 seconds later, well after the 0.2-second slide-out, so the
            // text and photo do not change while still visible.
            reset_panel_1 = DOVirtual.DelayedCall(1.5f, () => {
                someone_photo.sprite = def_someone_photo;
                someone_text.text = def_someone_text; });
        }
    }


    public void Click_Button_Play()
    {
        if (status_click_button_play)
        {
            status_click_button_play = false;
            My_GoogleAnalytics.Instance.Click_Play_Invitation();
            Pause_if_single_player_scene(false);
            Time.timeScale = 1;
            Status_Scene.Inst.status_order_invitation = true;
            Status_Scene.Inst.status_create_inv_native_rezult = true;
            // Hiding first also sets status_run_panels back to true, so the waiting overlay is
            // what stays on screen while Main loads.
            Show_Canvas_invitation(false, def_someone_text);
            SELNONO_ScenesLoader.Instance.Load_Scene("Main", false);
            Show_plashka_waiting(true);
            // The accept call runs one second after Load_Scene has been called for Main.
            DOVirtual.DelayedCall(1, ()=> {
                MultiplayerController.Instance.AcceptInvitation_Click_Play();
            });
        }
    }
    /// <summary>
    /// With stat false, the panel closes without asking MultiplayerController to cancel.
    /// </summary>
    public void Click_Button_Close(bool stat = true)
    {
        if (status_click_button_close)
        {
            status_click_button_close = false;
            Show_plashka_waiting(false);
            Pause_if_single_player_scene(false);
            Time.timeScale = 1;
            Show_Canvas_invitation(false,def_someone_text);
            if (stat)
            {
                DOVirtual.DelayedCall(1, ()=> {
                    MultiplayerController.Instance.AcceptInvitation_Click_Cancel();
                });
            };
        }
    }

    public void Change_Avatar(Texture2D avatar_texture)
    {
        // The sprite covers the whole texture, with its pivot at the bottom-left corner and
        // pixelsPerUnit set to 0.01.
        Rect rect = new Rect(0, 0, avatar_texture.width, avatar_texture.height);
        Sprite avatar = Sprite.Create(avatar_texture, rect, Vector2.zero, 0.01f);
        if (avatar!=null){
            someone_photo.sprite = avatar;
            Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>> ПРИШЛО АВАТАР ПОЗЖЕ И ПРИСОИЛИ  не ноль3333<<<<<<<<<<<<<<<<<<<<<<<<<<"+avatar);
        }
        else{
            Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>> ПРИШЛО АВАТАР ПОЗЖЕ И ПРИСОИЛИ  NULL   <<<<<<<<<<<<<<<<<<<<<<<<<<<<<");
        }
       
    }

    /// <summary>
    /// Overlay and blocker switch together; turning the overlay off also deactivates Panel_Blocker,
    /// whichever panel had turned it on.
    /// </summary>
    public void Show_plashka_waiting(bool status)
    {
            if (status){
                Wait_plashka.SetActive(true);
                Panel_Blocker.SetActive(true);
                Pause_if_single_player_scene(true);
            }else{
                Wait_plashka.SetActive(false);
                Panel_Blocker.SetActive(false);
                Pause_if_single_player_scene(false);
                Time.timeScale = 1;
            }
    }


//  ///>>>>   ПАНЕЛЬ ПРИШЛи инвайты больше1 штуки

    public void Show_More_invitation(bool stat,int count)
    {
        if (stat && status_run_panels){
            status_run_panels = false;
            Panel_Blocker.SetActive(!status_run_panels);
            Pause_if_single_player_scene(true);

            // Zero gives the generic wording; a count of 3 gives "You have 3 invitations!".
            if (count != 0) {
                more_someone_text.text = "You have "+count+" invitations!";
            }
            else{
                more_someone_text.text = "You have a lot of invitations!";
            }

            panel_2
                .DOLocalMove(Vector2.zero, 0.2f, false)
                .SetEase(Ease.OutBounce);

            status_click_button_close_inv_more = true;
            status_click_button_show_inv_more = true;

            DOVirtual.DelayedCall(0.2f, () => {
                 this.GetComponent<AudioSource>().Play(); 
            });
        }
        else{
            status_run_panels = true;
            Panel_Blocker.SetActive(!status_run_panels);
            Pause_if_single_player_scene(false);

            // Unlike the single panel, hiding here schedules no content reset.
            panel_2
                .DOLocalMove(start_pos, 0.2f, false)
                .SetEase(Ease.OutBounce);
        }
    }

    public void Click_Button_Show()
    {
        if (status_click_button_show_inv_more)
        {
            status_click_button_show_inv_more = false;

            Status_Scene.Inst.status_order_invitation = true;
            Status_Scene.Inst.status_create_inv_native_rezult = true;

            // Hides the notice first; the count argument is not read on the hide path.
            Show_More_invitation(false, 0);
            Pause_if_single_player_scene(false);
            Time.timeScale = 1;

            Show_plashka_waiting(true);

            // Main starts loading after 0.2 seconds and the invitation list is requested at one
            // second, so the list call comes after the scene load has begun.
            DOVirtual.DelayedCall(0.2f,()=> { SELNONO_ScenesLoader.Instance.Load_Scene("Main", false); });
            DOVirtual.DelayedCall(1, () => { MultiplayerController.Instance.Show_invitation(); });
        }
    }
    /// <summary>
    /// With stat false, the notice closes without calling AcceptInvitation_Click_Cancel.
    /// </summary>
    public void Click_Button_Close_Show_Inv(bool stat = true)
    {
        if (status_click_button_close_inv_more){
            status_click_button_close_inv_more = false;

            Show_plashka_waiting(false);
            Show_More_invitation(false, 0);
            Pause_if_single_player_scene(false);
            Time.timeScale = 1;

            if (stat){
                DOVirtual.DelayedCall(1, ()=> {MultiplayerController.Instance.AcceptInvitation_Click_Cancel();
                });
            }
        }
    }


    // сокращаем таким образом до 9 символов ник
    private string Get_12_Chars(string str)
    {
        // Null or empty input returns an empty string, and up to 12 characters pass unchanged. A
        // 13-character name becomes its first 9 characters plus "...", 12 characters in all.
        string us_name = string.Empty;
        if (str != null && str!= string.Empty) {
            if (str.Length<=12){
                us_name = str;
            }else{
                us_name = str.Substring(0, 9);
                us_name += "...";
            }
        }
        return us_name;
    }

    /// <summary>
    /// Pausing is handed to PauseGame only when the loaded scene is named level1; elsewhere the
    /// call has no effect.
    /// </summary>
    void Pause_if_single_player_scene(bool pause)
    {
        if (Application.loadedLevelName == "level1"){
            PauseGame.instance.Pause_if_invitation(pause);
        }
    }
}
