using UnityEngine;
using Xunit;

public class SingleRoundTests : Session
{
    [Fact]
    public void Death_brings_the_game_over_screen_a_second_later()
    {
        Play("scene level1\nwait 0.1\nset GameInventoryPanel.money_count 25\nset GameInventoryPanel.money_count_offset 0");
        Player_statistics.arrows_count = 4;
        Player_statistics.hits_count = 3;
        int deaths = Player_statistics.total_deaths, early_deaths = GlobalVariables.deaths_from_first_enemy_count;
        var score = ScoreController.instance;
        var round = SingleGameController_1.instance;

        Play("spawn Explosion -10 -5\nwait 0.9");
        Assert.True(round.isPlayerDead);
        Assert.False(score.GameOverCanvas.activeSelf);

        Play("wait 1.2");
        Assert.True(score.GameOverCanvas.activeSelf);
        Assert.Equal("Score: 0", score.score_text_in_game_over_panel.text);
        Assert.Equal(" 75%", score.accuracy_text.text);
        Assert.Equal("25", score.money_count_text.text);
        Assert.Equal(deaths + 1, Player_statistics.total_deaths);
        Assert.Equal(1f, score.rewarted_button.localScale.x, 2);
        Assert.Equal(0f, score.Rewarted_button_20_coins.localScale.x, 2);
        Assert.False(round.Canvas.activeSelf || round.Skills_Canvas.activeSelf || round.PausePanel.activeSelf || round.ScoreText.activeSelf);
        Assert.False(GameInventoryPanel.instance.gameObject.activeSelf);
        Assert.Equal(25, PlayerPrefs.GetInt("money"));
        Assert.Equal(early_deaths + 1, GlobalVariables.deaths_from_first_enemy_count);
    }
}
