/*
 * Tests equipment and protective skills in the level scenes by sending text commands through Play
 * and then reading component state found among Engine.objects. Each test first sets
 * PlayerInventory values with "set" commands, then loads a scene and waits briefly so its start-up
 * code reads them. It then checks sprites, transforms, active flags and timings. Later steps in a
 * test build on what earlier steps left, so the order of Play calls matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipmentTests : Session
{
    /// <summary>
    /// Collects every HelmetController on any engine object, so a count of one or zero shows
    /// whether SpawnHat replaced or removed the old helmet rather than adding another.
    /// </summary>
    static HelmetController[] Helmets() => Engine.objects.Select(o => o.GetComponent<HelmetController>()).Where(h => h != null).ToArray();

    [Fact]
    public void Player_wears_the_chosen_helmet_bow_skill_and_weapons()
    {
        // Every inventory value is set before "scene level0" so the scene's start-up code picks it
        // up; the 0.1 s wait gives that code frames to run.
        Play("set PlayerInventory.current_helmet_id 1\nset PlayerInventory.current_bow_id 2\nset PlayerInventory.current_protective_skill 4"
            + "\nset PlayerInventory.weapon_counts 0,3,0,1,0\nset PlayerInventory.weapon_slots 0,1,2\nscene level0\nwait 0.1");
        var equip = Find<EquipOnPlayer1>();
        var helmet = Assert.Single(Helmets());
        Assert.Equal("Helmet_1(Clone)", helmet.name);
        Assert.True(helmet.is_on_player);
        Assert.Equal(equip.player_head, helmet.transform.parent);
        // The helmet is parented to the player's head and sits 0.9 above its origin, compared to
        // two decimals.
        Assert.Equal(0.9f, helmet.transform.localPosition.y, 2);
        Assert.Equal("bows2", equip.player_bow_spr_rnd.sprite.name);
        Assert.Equal("skill_sprites4", equip.current_skill.sprite.name);
        // Slot 2 names weapon 2, whose count is 0. After start-up it shows the empty image, hides
        // its delete button and is reset to 0 in PlayerInventory.weapon_slots, while slot 1
        // (weapon 1, count 3) keeps its delete button.
        Assert.Equal(new[] { "icons_of_all_weapons0", "icons_of_all_weapons1", "empty_slot_img" }, equip.weapons_slots_icons.Select(i => i.sprite.name));
        Assert.True(equip.delete_buttons[1].activeSelf);
        Assert.False(equip.delete_buttons[2].activeSelf);
        Assert.Equal(0, PlayerInventory.weapon_slots[2]);

        // Changing the id alone does nothing until SpawnHat is clicked; id -1 leaves no helmet at
        // all.
        Play("set PlayerInventory.current_helmet_id 2\nclick EquipOnPlayer1.SpawnHat\nwait 0.02");
        Assert.Equal("Helmet_2(Clone)", Assert.Single(Helmets()).name);
        Play("set PlayerInventory.current_helmet_id -1\nclick EquipOnPlayer1.SpawnHat\nwait 0.02");
        Assert.Empty(Helmets());
    }

    [Fact]
    public void Energy_shield_rises_for_its_life_then_reloads_and_ignores_presses_meanwhile()
    {
        // Skill 0 selects the energy shield, so only its button is active.
        Play("set PlayerInventory.current_protective_skill 0\nscene level1\nwait 0.1");
        var skills = Find<PlayerSkills>();
        Assert.True(skills.energy_shield_bt.activeSelf);
        Assert.False(skills.bow_shield_bt.activeSelf || skills.flying_shield_bt.activeSelf);

        Play("click PlayerSkills.Shield1\nwait 1.5");
        Assert.True(skills.energy_shield.is_active && skills.energy_shield.GetComponent<Collider2D>().enabled);
        // At 1.5 s the shield is up and the reload image is half filled (one decimal); after 1.6 s
        // more, 3.1 s in all, the shield is down and its sprite hidden.
        Assert.Equal(0.5f, skills.energy_shield_reload_img.fillAmount, 1);
        Play("wait 1.6");
        Assert.False(skills.energy_shield.is_active || skills.energy_shield.GetComponent<SpriteRenderer>().enabled);

        // The reload of 5 seconds stands still while the game is paused.
        Play("click PlayerSkills.Shield1\nclick PauseGame.Pause\nwait 10\nclick PauseGame.Pause\nclick PlayerSkills.Shield1");
        // The press right after unpausing still falls inside the 5-second reload because the 10
        // paused seconds did not count, so it is ignored.
        Assert.False(skills.energy_shield.is_active);
        Play("wait 5\nclick PlayerSkills.Shield1");
        Assert.True(skills.energy_shield.is_active);
    }

    [Fact]
    public void Reflecting_skills_reload_in_twelve_seconds_and_show_the_reflecting_icon()
    {
        // Skill 4 gives the bow shield in its reflecting form, with a 12-second reload and the
        // reflecting icon.
        Play("set PlayerInventory.current_protective_skill 4\nscene level1\nwait 0.1");
        var skills = Find<PlayerSkills>();
        Assert.True(skills.bow_shield_bt.activeSelf && skills.bow_shield.is_reflecting);
        Assert.Equal(12, skills.bow_shield_reload_time);
        Assert.Equal("bow_shield_reflecting_sprite", skills.bow_shield_icon.sprite.name);

        // Reloading the scene creates a new PlayerSkills, so Find is called again instead of
        // reusing the old reference.
        Play("set PlayerInventory.current_protective_skill 5\nscene level1\nwait 0.1");
        Assert.Equal("flying_shield_reflecting_sprite", Find<PlayerSkills>().flying_shield_icon.sprite.name);
    }

    [Fact]
    public void Flying_shield_reverses_faster_for_a_while_and_once_a_reload()
    {
        Play("set PlayerInventory.current_protective_skill 2\nscene level1\nwait 0.1");
        var skills = Find<PlayerSkills>();
        var shield = skills.flying_shield;
        float angle = shield.transform.localRotation.eulerAngles.z;
        Play("wait 1");
        // At rest the flying shield turns 90 degrees per second, checked to whole degrees.
        Assert.Equal(angle + 90, shield.transform.localRotation.eulerAngles.z, 0);

        // The press reverses the spin at triple speed, -270, and a second later it settles at -90.
        Play("mouse 1\nwait 0.02\nclick PlayerSkills.Shield3");
        Assert.Equal(-270, shield.rotation_speed);
        Play("wait 1");
        Assert.Equal(-90, shield.rotation_speed);

        // The second press comes 2.1 s later, turns the spin to 270 and dims the icon to
        // deactive_color's alpha; 2.1 s after that the icon is white and the reload image full
        // again.
        Play("wait 1.1\nclick PlayerSkills.Shield3");
        Assert.Equal(270, shield.rotation_speed);
        Assert.Equal(((Color)skills.deactive_color).a, skills.flying_shield_icon.color.a);
        Play("wait 2.1");
        Assert.Equal(Color.white, skills.flying_shield_icon.color);
        Assert.Equal(1, skills.flying_shield_reload_img.fillAmount);
    }

    [Fact]
    public void Platforms_move_to_their_targets_start_again_and_turn_clockwise()
    {
        Play("scene level1\nwait 1");
        var platform = GameObject.Find("Platform").transform;
        Assert.Equal(2.5f, platform.position.x, 1);
        Assert.Equal(-9f, platform.position.y, 1);
        Assert.Equal(-90, platform.rotation.eulerAngles.z, 0);
        // 1.04 s later the platform has gone back past x 0.2, starting its run again.
        Play("wait 1.04");
        Assert.True(platform.position.x < 0.2f);

        // With isRotate off the platform keeps a zero z angle.
        Play("scene level1\nset Platform_Rotate_Controller_K.isRotate false\nwait 1");
        Assert.Equal(0, GameObject.Find("Platform").transform.rotation.eulerAngles.z);
    }
}
