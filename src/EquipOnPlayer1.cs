/*
 * Dresses the player and fills the equipment UI from the static PlayerInventory selections when
 * the scene starts. It puts the chosen helmet prefab under the head transform, swaps the bow
 * sprite, sets the protective skill icon and fills the weapon slot icons. SpawnHat, SpawnBow and
 * EquipSkill are public, so they can be called again after the inventory changes. LoadWeaponSlots
 * also writes back into PlayerInventory.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EquipOnPlayer1 : MonoBehaviour {
    [Header("Helmets")]
    public GameObject player_helmet;
    public Vector2 player_helmet_coords;
    public Transform player_head;
    private GameObject current_hat;

    [Header("Bows")]
    public Sprite[] bows;
    public SpriteRenderer player_bow_spr_rnd;

    [Header("Skills")]
    public Image current_skill;
    public Sprite[] skill_sprites;

    [Header("Weapon slots")]
    public Sprite[] icons_of_all_weapons;
    public Sprite empty_slot_img;
    public Image[] weapons_slots_icons;
    public GameObject[] delete_buttons;

    private void Start() {
        SpawnHat();
        SpawnBow();
        EquipSkill();
        LoadWeaponSlots();
    }

    /// <summary>
    /// An inventory value of -1 reaches PutHatOnHead as 0 and only removes the worn hat; a value of
    /// 2 arrives as 3 and loads Helmet_2.
    /// </summary>
    public void SpawnHat() {
        PutHatOnHead(PlayerInventory.current_helmet_id + 1); //номер 0, это отсутствие шлема, который можно выбрать
    }

    private void PutHatOnHead(int hat_id) {
        if(hat_id == 0) {
            if(current_hat != null) {
                Destroy(current_hat);
            }
        } else {
            // After this decrement hat_id equals PlayerInventory.current_helmet_id, which is the
            // number used in the prefab path below.
            hat_id--;

            if(current_hat != null) {
                Destroy(current_hat);
            }

            player_helmet = Resources.Load<GameObject>("Prefabs/Helmets/Helmet_" + PlayerInventory.current_helmet_id);
            // The prefab's saved position is reused as the local offset from the head and applied
            // once the copy is parented.
            player_helmet_coords = player_helmet.transform.position;

            // The spawn point given here is overwritten right after, so only the parent, the local
            // position and the zero rotation matter.
            current_hat = Instantiate(player_helmet, new Vector2(-20, -20), transform.rotation, player_head);
            current_hat.transform.localPosition = player_helmet_coords;
            current_hat.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

            current_hat.GetComponent<HelmetController>().is_on_player = true;
        }
    }

    public void SpawnBow() {
        // The bows array is indexed directly by the inventory id, so its order must match the bow
        // ids.
        player_bow_spr_rnd.sprite = bows[PlayerInventory.current_bow_id];
    }

    public void EquipSkill() {
        // A value of -1 means no protective skill, and the icon keeps whatever sprite it already
        // had.
        if(PlayerInventory.current_protective_skill == -1) {
            Debug.Log("no skill");
        } else {
            current_skill.sprite = skill_sprites[PlayerInventory.current_protective_skill];
        }
    }

    private void LoadWeaponSlots() {

        //равно единице, потому что первое оружие(топор) всегда в слоте

        weapons_slots_icons[0].sprite = icons_of_all_weapons[0];

        // Only slots 1 and 2 are checked. For example, a slot holding id 3 while weapon_counts[3]
        // is 0 is shown empty and hides its delete button.
        for(int i = 1; i < 3; i++) {
            if(PlayerInventory.weapon_slots[i] != 0 && PlayerInventory.weapon_counts[PlayerInventory.weapon_slots[i]] > 0) {
                weapons_slots_icons[i].sprite = icons_of_all_weapons[PlayerInventory.weapon_slots[i]];

                delete_buttons[i].SetActive(true);
            } else {
                weapons_slots_icons[i].sprite = empty_slot_img;

                delete_buttons[i].SetActive(false);

                //меняет выбранный на топор, если оружия больше нет в инвентаре (после матча)
                PlayerInventory.weapon_slots[i] = 0;
            }
        }
    }
}
