/*
 * Tests the main menu's statistics, back-key navigation between scenes and the invitation popup
 * shown over level1 and Main. Commands run through Play, and Log captures console output so tests
 * can count how often an invitation was reported accepted or declined. Invitations.pending holds
 * delivered invitations until an answer is sent. Time.timeScale and PauseGame are checked because
 * an open invitation pauses the level.
 */
using System;
using System.Text.RegularExpressions;
using Assets.All_Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void Statistics_screen_shows_the_totals_after_a_round()
    {
        // Totals are read first because they carry over between tests. The explosion at (0, -5)
        // kills one enemy and the one at (-10, -5) kills the player, so kills and deaths each rise
        // by exactly one.
        int kills = Player_statistics.total_kills, deaths = Player_statistics.total_deaths;
        Play("scene level1\nwait 0.1\nspawn Explosion 0 -5\nwait 0.1\nspawn Explosion -10 -5\nwait 1.2\nscene MainMenu\nwait 0.02");
        var statistics = Find<MainMenuStatistics>();
        Assert.Equal("Best score: 1", statistics.best_score.text);
        Assert.Equal("" + (kills + 1), statistics.kills.text);
        Assert.Equal("" + (deaths + 1), statistics.deaths.text);
        Assert.Equal(Player_statistics.total_accuracy + "%", statistics.accuracy.text);
    }

    [Fact]
    public void Back_in_the_menu_leaves_the_shop_then_opens_the_exit_panel_then_quits()
    {
        bool quit = false;
        // Subscribing to Application.quitting lets the test see the quit request; the handler is
        // removed at the end so later tests are not affected.
        Action on_quit = () => quit = true;
        Application.quitting += on_quit;
        Play("scene MainMenu\nwait 0.02");
        var menu = Find<ExitScript2>();
        menu.ShopPanel.SetActive(true);
        // With the shop open, Escape returns to the play panel.
        Play("key Escape\nwait 0.02");
        Assert.True(menu.PlayPanel.activeSelf && !menu.ShopPanel.activeSelf);

        // Two Escapes with ResetExitBool clicked between them end on the exit panel; only the next
        // Escape raises quitting.
        Play("key Escape\nwait 0.02\nclick ExitScript2.ResetExitBool\nkey Escape\nwait 0.02");
        Assert.True(menu.ExitPanel.activeSelf && !menu.PlayPanel.activeSelf);
        Assert.False(quit);
        Play("key Escape\nwait 0.02");
        Assert.True(quit);
        Application.quitting -= on_quit;
    }

    [Fact]
    public void Back_in_level0_and_Main_goes_to_the_menu_through_the_loader()
    {
        // Leaving level0 first shows the loader's loading screen; 0.04 s later MainMenu is active
        // and the screen is hidden.
        Play("scene level0\nwait 0.02\nkey Escape\nwait 0.02");
        Assert.True(SELNONO_ScenesLoader.Instance.loading_screen.activeSelf);
        Play("wait 0.04");
        Assert.Equal("MainMenu", Scene());
        Assert.False(SELNONO_ScenesLoader.Instance.loading_screen.activeSelf);

        Play("scene Main\nwait 0.02\nkey Escape\nwait 0.1");
        Assert.Equal("MainMenu", Scene());
        Play("scene TwoPlayers\nwait 0.02");
        // An object named "back" with an ExitScript is added to TwoPlayers; with it present,
        // Escape leaves the scene unchanged.
        Scenes.Make("back", null, 0, 0, typeof(ExitScript));
        Play("key Escape\nwait 0.1");
        Assert.Equal("TwoPlayers", Scene());
    }

    [Fact]
    public void An_invitation_pops_up_pauses_level1_and_play_accepts_once_in_Main()
    {
        Play("scene level1\nwait 0.1");
        var canvas = Canvas_Invitation_Controller.Instance;
        // The popup's audio is stopped first so that isPlaying afterwards shows the invitation
        // itself started it.
        canvas.GetComponent<AudioSource>().Stop();
        Play("invite Bartholomew_the_Great\nwait 0.3");
        // A long name is cut to nine characters plus "...": "Bartholomew_the_Great" becomes
        // "Bartholom...".
        Assert.Equal("Bartholom... challenges you!", Text("someone_text"));
        Assert.Equal(0, canvas.panel_1.localPosition.y, 1);
        Assert.True(canvas.GetComponent<AudioSource>().isPlaying && PauseGame.instance.isPaused);
        Play("wait 1");
        Assert.Equal(0, Time.timeScale);

        // Play is clicked twice on purpose; the single "accepted" in the log shows the second
        // click is ignored. The invitation stays pending right after loading Main and is sent
        // within the following second.
        var log = Log("click Canvas_Invitation_Controller.Click_Button_Play\nclick Canvas_Invitation_Controller.Click_Button_Play\nwait 0.1");
        Assert.True(Status_Scene.Inst.status_order_invitation && Status_Scene.Inst.status_create_inv_native_rezult);
        Assert.Equal("Main", Scene());
        Assert.NotNull(GameObject.Find("Wait_plashka"));
        Assert.Single(Invitations.pending);
        log += Log("wait 1");
        Assert.Empty(Invitations.pending);
        Assert.Single(Regex.Matches(log, "accepted"));
    }

    [Fact]
    public void Close_declines_a_second_later_and_restores_time_and_closing_with_false_sends_nothing()
    {
        Play("scene level1\nwait 0.1\ninvite Ann\nwait 1.1");
        // Two Close clicks restore time within 0.9 s, but the decline is only sent between 0.9 and
        // 1.1 s, and just once.
        var log = Log("click Canvas_Invitation_Controller.Click_Button_Close\nclick Canvas_Invitation_Controller.Click_Button_Close\nwait 0.9");
        Assert.Equal(1, Time.timeScale);
        Assert.False(PauseGame.instance.isPaused);
        Assert.Single(Invitations.pending);
        log += Log("wait 0.2");
        Assert.Empty(Invitations.pending);
        Assert.Single(Regex.Matches(log, "declined"));

        // Passing false closes the popup and restores time without answering, so Bob's invitation
        // stays pending.
        Play("invite Bob\nwait 1.1\nclick Canvas_Invitation_Controller.Click_Button_Close false\nwait 1.6");
        Assert.Single(Invitations.pending);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Several_invitations_show_their_count_and_show_opens_the_inbox_in_Main()
    {
        Play("scene level1\nwait 0.1\ninvite Ann\ninvite Bob\nwait 0.3");
        var canvas = Canvas_Invitation_Controller.Instance;
        Assert.Equal("You have 2 invitations!", Text("more_someone_text"));
        // With two invitations, panel_2 with the count slides to y 0 while panel_1 stays at 1000.
        Assert.Equal((1000f, 0f), (canvas.panel_1.localPosition.y, canvas.panel_2.localPosition.y));

        Play("click Canvas_Invitation_Controller.Click_Button_Show\nwait 1.1");
        Assert.Equal("Main", Scene());
        Assert.Empty(Invitations.pending);
    }

    [Fact]
    public void Closing_several_invitations_declines_them_and_leaves_level1_running()
    {
        // Close_Show_Inv declines both invitations and resumes level1.
        Play("scene level1\nwait 0.1\ninvite Ann\ninvite Bob\nwait 1.1\nclick Canvas_Invitation_Controller.Click_Button_Close_Show_Inv\nwait 1.1");
        Assert.Empty(Invitations.pending);
        Assert.Equal(1, Time.timeScale);
        Assert.False(PauseGame.instance.isPaused);
    }

    [Fact]
    public void An_invitation_with_a_picture_shows_it()
    {
        Play("scene Main\nwait 0.02");
        // A delivered picture becomes the photo sprite, keeping the texture's name; 1.6 s after
        // closing, the default photo is back.
        Invitations.Deliver("Cat", new Texture2D(8, 8) { name = "cat" });
        Assert.Equal("cat", GameObject.Find("someone_photo").GetComponent<Image>().sprite.name);
        Play("click Canvas_Invitation_Controller.Click_Button_Close\nwait 1.6");
        Assert.Equal("def_someone_photo", GameObject.Find("someone_photo").GetComponent<Image>().sprite.name);
    }
}
