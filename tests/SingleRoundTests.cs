/*
 * Tests a single level1 round: death and the delayed game-over screen, moving and raising the best
 * score, pausing by button, Escape and lost focus, the settings buttons, explosions and axes.
 * Tests set static counters such as Player_statistics and PlayerInventory directly, then read
 * PlayerPrefs to check what the game saved when the scene ended or reloaded. GlobalVariables and
 * Social hold state across scenes, so values are read before the step under test and compared
 * after it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SingleRoundTests : Session
{
    [Fact]
    public void Death_brings_the_game_over_screen_a_second_later()
    {
        // An offset of 0 makes the shown, saved and checked money all equal 25.
        Play("scene level1\nwait 0.1\nset GameInventoryPanel.money_count 25\nset GameInventoryPanel.money_count_offset 0");
        // 3 hits from 4 arrows give the " 75%" accuracy text.
        Player_statistics.arrows_count = 4;
        Player_statistics.hits_count = 3;
        int deaths = Player_statistics.total_deaths, early_deaths = GlobalVariables.deaths_from_first_enemy_count;
        var score = ScoreController.instance;
        var round = SingleGameController_1.instance;

        // The explosion at (-10, -5) kills the player; at 0.9 s the round knows it, and by 2.1 s
        // the game-over canvas is shown.
        Play("spawn Explosion -10 -5\nwait 0.9");
        Assert.True(round.isPlayerDead);
        Assert.False(score.GameOverCanvas.activeSelf);

        Play("wait 1.2");
        Assert.True(score.GameOverCanvas.activeSelf);
        Assert.Equal("Score: 0", score.score_text_in_game_over_panel.text);
        Assert.Equal(" 75%", score.accuracy_text.text);
        Assert.Equal("25", score.money_count_text.text);
        Assert.Equal(deaths + 1, Player_statistics.total_deaths);
        // With 25 coins the rewarded button is full size and the 20-coins button is scaled to 0;
        // with 5 coins, later, that button is shown.
        Assert.Equal(1f, score.rewarted_button.localScale.x, 2);
        Assert.Equal(0f, score.Rewarted_button_20_coins.localScale.x, 2);
        Assert.False(round.Canvas.activeSelf || round.Skills_Canvas.activeSelf || round.PausePanel.activeSelf || round.ScoreText.activeSelf);
        Assert.False(GameInventoryPanel.instance.gameObject.activeSelf);
        Assert.Equal(25, PlayerPrefs.GetInt("money"));
        // No enemy died first, so the early-death counter rises; the explosion test kills an enemy
        // first and the counter stays the same.
        Assert.Equal(early_deaths + 1, GlobalVariables.deaths_from_first_enemy_count);
    }

    [Fact]
    public void Best_score_is_moved_from_the_old_key_and_replaced_only_by_a_higher_score()
    {
        // The value under the old "best_score" key is moved at level start: the key is removed and
        // the label and Social.best_scores show 3.
        Social.best_scores.Clear();
        PlayerPrefs.SetInt("best_score", 3);
        Play("scene level1\nwait 0.1");
        Assert.False(PlayerPrefs.HasKey("best_score"));
        Assert.Equal("best: 3", ScoreController.instance.best_score_text.text);
        Assert.Equal(3, Social.best_scores["best_score"]);

        // An equal score leaves the best as it was; fewer than 20 coins offer the 20-coins button.
        Play("click ScoreController.AddPoint\nclick ScoreController.AddPoint\nclick ScoreController.AddPoint");
        Assert.Equal("3", ScoreController.instance.score_text_in_game.text);
        // A score of 3 equals the best, so b_qar stays 3 and b_qar_k 0.
        Play("set GameInventoryPanel.money_count 5\nset GameInventoryPanel.money_count_offset 0\nclick SingleGameController_1.PlayerDead\nwait 2.1");
        Assert.Equal((3, 0), (PlayerPrefs.GetInt("b_qar"), PlayerPrefs.GetInt("b_qar_k")));
        Assert.Equal(1f, ScoreController.instance.Rewarted_button_20_coins.localScale.x, 2);
        Assert.Equal(3, Player_statistics.best_score);

        Play("scene level1\nwait 0.1" + string.Concat(Enumerable.Repeat("\nclick ScoreController.AddPoint", 4)) + "\nclick SingleGameController_1.PlayerDead\nwait 1.1");
        // The new best of 4 is stored across both keys, so only their sum is checked, with b_qar_k
        // no longer 0; the label then reads "Best: 4".
        Assert.Equal(4, PlayerPrefs.GetInt("b_qar") + PlayerPrefs.GetInt("b_qar_k"));
        Assert.NotEqual(0, PlayerPrefs.GetInt("b_qar_k"));
        Assert.Equal("Best: 4", ScoreController.instance.best_score_text.text);
        Assert.Equal(4, Social.best_scores["best_score"]);
    }

    [Fact]
    public void Pause_button_and_escape_pause_and_a_second_escape_leaves_saving_weapons()
    {
        // Pausing hides the score texts and pause button and stops time; a second click undoes all
        // of it.
        Play("scene level1\nwait 0.1\nclick PauseGame.Pause");
        var pause = PauseGame.instance;
        Assert.True(pause.isPaused && pause.pause_panel.activeSelf && pause.Shading.activeSelf);
        Assert.False(pause.score_text.activeSelf || pause.score_text_two.activeSelf || pause.pause_button.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Play("click PauseGame.Pause");
        Assert.False(pause.isPaused || pause.pause_panel.activeSelf || pause.Shading.activeSelf);
        Assert.True(pause.score_text.activeSelf && pause.pause_button.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // The count is changed just before leaving so the test can see it written to
        // "weapon_count_1".
        PlayerInventory.weapon_counts[1] = 7;
        Play("key Escape\nwait 0.02");
        Assert.True(pause.isPaused);
        // The second Escape leaves for level0 and puts time back to 1.
        Play("key Escape\nwait 0.1");
        Assert.Equal("level0", SceneManager.GetActiveScene().name);
        Assert.Equal(7, PlayerPrefs.GetInt("weapon_count_1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Losing_focus_pauses_and_reload_saves_weapons_counts_the_load_and_restores_time()
    {
        Play("scene level1\nwait 0.1\nfocus false\nwait 0.02");
        Assert.True(PauseGame.instance.isPaused);
        Assert.Equal(0, Time.timeScale);

        // The load count is read before Reload, which adds one, saves the weapon slots and
        // restores time.
        int loads = Assets.All_Scripts.Status_Scene.Inst.count_load_level1_scene;
        PlayerInventory.weapon_slots[2] = 3;
        Play("click PauseGame.Reload");
        Assert.Equal(loads + 1, Assets.All_Scripts.Status_Scene.Inst.count_load_level1_scene);
        Assert.Equal(3, PlayerPrefs.GetInt("weapon_slot_2"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Settings_switch_sound_music_and_background()
    {
        (GlobalVariables.sound, GlobalVariables.music, GlobalVariables.background_id) = (true, true, 0);
        // Both switches start on, so one click on each turns them off and stops the music; a
        // second Music click starts it again.
        Play("scene level1\nwait 0.1\nclick PauseGame.Sound\nclick PauseGame.Music");
        var pause = PauseGame.instance;
        Assert.Equal(("sound_off", "music_off"), (pause.sound_img.sprite.name, pause.music_img.sprite.name));
        Assert.False(BackgroundMusic.Instance.audio.isPlaying);
        Play("click PauseGame.Music");
        Assert.True(BackgroundMusic.Instance.audio.isPlaying);

        // The id goes from 0 to 1, which leaves only the first background active; three more
        // clicks pass 2 and 3 and reach "off", with every background hidden.
        Play("click PauseGame.ChangeBackGround");
        Assert.Equal("bg\n1", pause.background_text.text);
        Assert.Equal(new[] { true, false, false }, Background.instance.backgrounds.Select(b => b.activeSelf));
        Play("click PauseGame.ChangeBackGround\nclick PauseGame.ChangeBackGround\nclick PauseGame.ChangeBackGround");
        Assert.Equal("bg\noff", pause.background_text.text);
        Assert.DoesNotContain(Background.instance.backgrounds, b => b.activeSelf);
    }

    [Fact]
    public void Explosion_kills_each_enemy_in_reach_once_and_then_the_player()
    {
        Play("scene level1\nwait 0.1");
        int early_deaths = GlobalVariables.deaths_from_first_enemy_count;
        // The explosion at (0, -5) reaches Enemy1 but not Enemy2, and counts one kill and one
        // point.
        Play("spawn Explosion 0 -5\nwait 0.1");
        Assert.Equal(1, Player_statistics.kills_count);
        Assert.Equal("1", ScoreController.instance.score_text_in_game.text);
        Assert.True(SingleGameController_1.instance.firs_enemy_was_killed);
        Assert.Null(GameObject.Find("Enemy1"));
        Assert.NotNull(GameObject.Find("Enemy2"));

        Play("spawn Explosion -10 -5\nwait 1.2");
        Assert.True(ScoreController.instance.GameOverCanvas.activeSelf);
        Assert.Equal(early_deaths, GlobalVariables.deaths_from_first_enemy_count);
    }

    [Fact]
    public void Axe_ricochets_off_a_wall_once_and_passes_through_the_player()
    {
        // After 0.3 s the two axes move at -15 and 15 in x, and the second is already past x -10.
        Play("scene level1\nwait 0.1\nspawn Axe -4 10\nspawn Axe -14 -5\nwait 0.3");
        var axes = Engine.objects.Select(o => o.GetComponent<AxeController>()).Where(a => a != null).ToList();
        Assert.Equal(new[] { -15f, 15f }, axes.Select(a => a.velocity.x));
        Assert.True(axes[1].transform.position.x > -10);

        Play("wait 0.5");
        // A destroyed Unity object converts to false: the first axe is gone half a second later
        // while the second still exists.
        Assert.False(axes[0]);
        Assert.True(axes[1]);
    }
}
