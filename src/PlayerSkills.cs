/*
 * Sets up and drives the one protective skill chosen in PlayerInventory.current_protective_skill:
 * values 0 and 3 use the energy shield, 1 and 4 the bow shield, and 2 and 5 the flying shield,
 * with the higher value of each pair being the reflecting variant. Shield1 and Shield2 start a
 * shield and drain its fill image over the shield's life time, and the matching Deactivated method
 * then refills it over the reload time and marks the skill ready again. Shield3 redirects a flying
 * shield that is already active.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PlayerSkills : MonoBehaviour
{
    public EnergyShield energy_shield;
    public BowShield bow_shield;
    public Flying_Shield_K flying_shield;
    bool is_flying_shield_reload = false;

    [Header("energy_shield")]
    public float energy_shield_reload_time;
    public Image energy_shield_reload_img;
    public Image energy_shield_icon;
    public Sprite energy_shield_reflecting_sprite;
    /// <summary>
    /// True means ready; it is cleared on use and set again only by the delayed call in
    /// EnergyShieldDeactivated.
    /// </summary>
    bool is_energy_shield_reload = true;

    [Header("bow_shield")]
    public float bow_shield_reload_time;
    public Image bow_shield_reload_img;
    public Image bow_shield_icon;
    public Sprite bow_shield_reflecting_sprite;
    bool is_bow_shield_reload = true;
    
    
    [Header("flying_shield")]
    public Image flying_shield_reload_img;
    public Image flying_shield_icon;
    public Sprite flying_shield_reflecting_sprite;

    public GameObject energy_shield_bt, bow_shield_bt, flying_shield_bt;
    public Color32 deactive_color;
    public Color32 wail_color;    

    public RectTransform SkillsPanel;

    void Start()
    {   
        if(GlobalVariables.player_potision == false)
        {
            // Mirrors the skills panel horizontally when player_potision is false.
            SkillsPanel.localScale = new Vector2(-1, 1);
        }

        // All buttons start hidden, so a skill value outside 0 to 5 leaves no shield button shown.
        energy_shield_bt.SetActive(false);
        bow_shield_bt.SetActive(false);
        flying_shield_bt.SetActive(false);
        if (PlayerInventory.current_protective_skill == 0 || PlayerInventory.current_protective_skill == 3)
        { 
            energy_shield_bt.SetActive(true);
            energy_shield.gameObject.SetActive(true);
            if(PlayerInventory.current_protective_skill == 3)
            {
                energy_shield.MakeReflecting();
                // The reflecting energy shield overrides the inspector reload time with 12
                // seconds.
                energy_shield_reload_time = 12;
                energy_shield_icon.sprite = energy_shield_reflecting_sprite;
            }            
        }
        else if (PlayerInventory.current_protective_skill == 1 || PlayerInventory.current_protective_skill == 4)
        { 
            bow_shield_bt.SetActive(true);
            bow_shield.gameObject.SetActive(true);
            if(PlayerInventory.current_protective_skill == 4)
            {
                bow_shield.MakeReflecting();
                bow_shield_reload_time = 12;
                bow_shield_icon.sprite = bow_shield_reflecting_sprite;
            }
        }
        else if (PlayerInventory.current_protective_skill == 2 || PlayerInventory.current_protective_skill == 5)
        { 
            flying_shield_bt.SetActive(true);
            flying_shield.gameObject.SetActive(true);
            if(PlayerInventory.current_protective_skill == 5)
            {
                flying_shield_icon.sprite = flying_shield_reflecting_sprite;
            }
        }
    }

    public void Shield1()
    {
        // Acts only when the shield is inactive and recharged, so taps during use or recharge do
        // nothing.
        if (!energy_shield.is_active && is_energy_shield_reload)
        {
            energy_shield.Activate();
            is_energy_shield_reload = false;
            energy_shield_icon.color = deactive_color;
            energy_shield_reload_img.fillAmount = 1;
            energy_shield_reload_img.color = wail_color;
            // The fill drains from 1 to 0 over life_time; a 5 second shield, for example, empties
            // at 0.2 per second.
            energy_shield_reload_img.DOFillAmount(0, energy_shield.life_time).SetEase(Ease.Linear);
        }
    }

    public void EnergyShieldDeactivated()
    {
        // The false argument keeps the delay on scaled time, so a pause also holds the recharge.
        // The refill tween and the ready flag use the same reload time, and the icon turns white
        // again when the fill completes.
        DOVirtual.DelayedCall(energy_shield_reload_time, () => { is_energy_shield_reload = true; }, false);
        energy_shield_reload_img.color = Color.white;
        energy_shield_reload_img.DOFillAmount(1, energy_shield_reload_time).SetEase(Ease.Linear).OnComplete(() => energy_shield_icon.color = Color.white);
    }

    public void Shield2()
    {
        if (!bow_shield.is_active && is_bow_shield_reload)
        {
            bow_shield.Activate();
            is_bow_shield_reload = false;
            bow_shield_icon.color = deactive_color;
            bow_shield_reload_img.fillAmount = 1;
            bow_shield_reload_img.color = wail_color;
            bow_shield_reload_img.DOFillAmount(0, bow_shield.life_time).SetEase(Ease.Linear);
        }
    }

    public void BowShieldDeactivated()
    {
        DOVirtual.DelayedCall(bow_shield_reload_time, () => { is_bow_shield_reload = true; }, false);
        bow_shield_reload_img.color = Color.white;
        bow_shield_reload_img.DOFillAmount(1, bow_shield_reload_time).SetEase(Ease.Linear).OnComplete(() => bow_shield_icon.color = Color.white);
    }

    public void Shield3()
    {
        
        // Only an active flying shield reacts; the fill animation here is visual, as no ready flag
        // is checked before ChangeDirection.
        if (flying_shield.is_active)
        {
            flying_shield.ChangeDirection();
            flying_shield_icon.color = deactive_color;
            flying_shield_reload_img.fillAmount = 1;
            flying_shield_reload_img.color = wail_color;
            flying_shield_reload_img.DOFillAmount(0, flying_shield.reload_time).SetEase(Ease.Linear).OnComplete(() => { flying_shield_icon.color = Color.white; flying_shield_reload_img.fillAmount = 1; flying_shield_reload_img.color = Color.white; });
        }
    }
}
