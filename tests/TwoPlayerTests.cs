/*
 * Tests the two-player scene through simulated touches: each player aims by dragging on their own
 * half of the screen and throws on release. Throw turns a world target into such a drag. Tests
 * then wait for spears to land and check the Instance objects, which are replaced when a player
 * respawns. Spawning, block levels, hearts and the end of the game are driven through
 * Multi_Spawn_Controller and Multi_Score_Conroller.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TwoPlayerTests : Session
{
    /// <summary>
    /// Thrown spears are counted by their clone name.
    /// </summary>
    static int Spears() => Engine.objects.Count(o => o.name == "spear(Clone)");

    // A finger on the thrower's half drags away from the target and lets go: the spear flies at it.
    static void Throw(AimingVikings thrower, Vector2 target)
    {
        // Player one's touches start at x 400, player two's at 1200, both at y 450.
        int x = thrower is AimingVikingsPlayerOne ? 400 : 1200;
        // The drag is 100 pixels pointing from the target toward the thrower. For a thrower at
        // (-15, 0) aiming at (15, 0) it is (-100, 0), so player one's finger ends at (300, 450).
        Vector2 drag = ((Vector2)thrower.transform.position - target).normalized * 100;
        int end_x = x + (int)drag.x, end_y = 450 + (int)drag.y;
        Play($"touch 0 began {x} 450\nwait 0.02\ntouch 0 moved {end_x} {end_y}\nwait 0.02\ntouch 0 ended {end_x} {end_y}\nwait 0.02");
    }

    [Fact]
    public void Players_spawn_at_their_sides_rise_and_respawn_when_killed()
    {
        Play("scene TwoPlayers\nwait 1");
        var one = AimingVikingsPlayerOne.Instance;
        var two = AimingVikingsPlayerTwo.Instance;
        Assert.InRange(one.transform.position.x, -21, -12);
        Assert.InRange(two.transform.position.x, 12, 21);
        Assert.InRange(one.transform.position.y, -13, 5);
        Assert.InRange(two.transform.position.y, -13, 5);

        Throw(one, two.transform.position);
        Play("wait 1.2");
        Assert.True(two.is_Dead);
        // The killed player's object is destroyed; a second later Instance refers to a new, live
        // player on the right side.
        Assert.False(two);
        Play("wait 1");
        var respawned = AimingVikingsPlayerTwo.Instance;
        Assert.True(respawned && respawned != two && !respawned.is_Dead);
        Assert.InRange(respawned.transform.position.x, 12, 21);
    }

    [Fact]
    public void From_the_seventh_spawn_half_are_block_levels_with_one_block_and_none_after_the_game()
    {
        // Seeding Random fixes which spawns become block levels.
        Random.InitState(3);
        Play("scene TwoPlayers\nwait 1");
        var spawn = Multi_Spawn_Controller.Instance;
        int blocked = 0;
        // Each SpawnOne call is one more spawn. Block levels appear only from count 7, put both
        // players at y -21 and bring exactly one Block; other spawns have none.
        for (int count = 3; count <= 22; count++)
        {
            spawn.SpawnOne(0);
            Play("wait 0.6");
            var blocks = Engine.objects.Where(o => o.name.StartsWith("Block")).ToList();
            if (AimingVikingsPlayerOne.Instance.IsBlockLevel)
            {
                blocked++;
                Assert.True(count >= 7);
                Assert.Equal(-21, AimingVikingsPlayerOne.Instance.transform.position.y);
                Assert.Equal(-21, AimingVikingsPlayerTwo.Instance.transform.position.y);
                Assert.Single(blocks);
            }
            else
            {
                Assert.Empty(blocks);
            }
        }
        // Of the 20 spawns checked, between 4 and 13 must be block levels.
        Assert.InRange(blocked, 4, 13);

        // Once the game is over, SpawnOne leaves the same player one in place.
        Multi_Score_Conroller.Instance.over_Game = true;
        var last = AimingVikingsPlayerOne.Instance;
        spawn.SpawnOne(0);
        Play("wait 0.1");
        Assert.Same(last, AimingVikingsPlayerOne.Instance);
    }

    [Fact]
    public void Two_fingers_aim_and_throw_for_both_players_at_once()
    {
        Play("scene TwoPlayers\nwait 1\ntouch 0 began 400 450\ntouch 1 began 1200 450\nwait 0.02");
        var one = AimingVikingsPlayerOne.Instance;
        var two = AimingVikingsPlayerTwo.Instance;
        Assert.True(one.isAiming && one.spear.activeSelf && two.isAiming && two.spear.activeSelf);

        Play("touch 0 moved 300 450\ntouch 1 moved 1300 450\nwait 0.02");
        // Dragging left turns player one's spear to 0 degrees and dragging right turns player
        // two's to 180; releasing throws both at once.
        Assert.Equal(0, one.spear.transform.rotation.eulerAngles.z, 0);
        Assert.Equal(180, two.spear.transform.rotation.eulerAngles.z, 0);
        Play("touch 0 ended 300 450\ntouch 1 ended 1300 450\nwait 0.02");
        Assert.False(one.isAiming || two.isAiming);
        Assert.Equal(2, Spears());
    }

    [Fact]
    public void A_tap_throws_nothing_and_a_dead_player_ignores_touches()
    {
        // Finger 0 lifts where it began, so no spear is thrown, while finger 1 keeps player two
        // aiming.
        Play("scene TwoPlayers\nwait 1\ntouch 1 began 1200 450\nwait 0.02\ntouch 0 began 400 450\nwait 0.02\ntouch 0 ended 400 450\nwait 0.02");
        var two = AimingVikingsPlayerTwo.Instance;
        Assert.True(two.isAiming);
        Assert.Equal(0, Spears());

        Play("touch 1 ended 1200 450\nscene TwoPlayers\nwait 1");
        two = AimingVikingsPlayerTwo.Instance;
        Throw(AimingVikingsPlayerOne.Instance, two.transform.position);
        // A touch on the dead player's half starts no aiming and shows no spear.
        Play("wait 1.2\ntouch 1 began 1200 450\nwait 0.02");
        Assert.True(two.is_Dead);
        Assert.False(two.isAiming || two.spear.activeSelf);
    }

    [Fact]
    public void Five_points_take_the_hearts_then_the_winner_and_the_game_over_screen_follow()
    {
        Play("scene TwoPlayers\nwait 1");
        var score = Multi_Score_Conroller.Instance;
        for (int point = 1; point <= 5; point++)
        {
            Throw(AimingVikingsPlayerOne.Instance, AimingVikingsPlayerTwo.Instance.transform.position);
            while (score.heart_Two_Player[point - 1].activeSelf) Play("wait 0.02");
            Assert.Equal(point == 4, score.heart_Two_Player[4].GetComponent<Animator>().enabled);
            Play("wait 1.6");
        }
        // The winner appears within 0.5 s after the last round; the game-over screen follows 2 s
        // later, with the score displays and pause hidden.
        Assert.False(AimingVikingsPlayerOne.Instance.winner.activeSelf);
        Play("wait 0.5");
        Assert.True(AimingVikingsPlayerOne.Instance.winner.activeSelf);
        Assert.False(ScoreController.instance.GameOverCanvas.activeSelf);
        Play("wait 2");
        Assert.True(ScoreController.instance.GameOverCanvas.activeSelf);
        Assert.False(ScoreController.instance.scoreOne.activeSelf || ScoreController.instance.scoreTwo.activeSelf || PauseGame.instance.gameObject.activeSelf);
        Assert.False(AimingVikingsPlayerTwo.Instance);
    }

    [Fact]
    public void A_spear_through_the_bonus_heart_gives_the_thrower_a_heart_back()
    {
        // A point for player two takes player one's first heart; a spear through the bonus heart
        // gives it back and hides the bonus heart.
        Play("scene TwoPlayers\nwait 1\nclick Multi_Score_Conroller.AddScore two\nclick Bonus_Heart_MultiPlayer.VisibleHeart");
        var score = Multi_Score_Conroller.Instance;
        Assert.False(score.heart_One_Player[0].activeSelf);

        Throw(AimingVikingsPlayerOne.Instance, Bonus_Heart_MultiPlayer.Instance.heart.transform.position);
        Play("wait 1");
        Assert.True(score.heart_One_Player[0].activeSelf);
        Assert.False(Bonus_Heart_MultiPlayer.Instance.heart.activeSelf);
    }
}
