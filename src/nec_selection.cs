/*
 * Fills a coin-pack store panel with pack sizes and prices from inspector arrays and forwards each
 * purchase button to the object tagged "ads_obj", first passing it this GameObject through
 * get_callback_gameobject and then sending the matching buy_cash_pack_N message. assign_values
 * runs in both Awake and Start, and each run also sends get_values_of_coins to that object when it
 * is found. ok_pressed closes the panel and shows adv_panel again when the main menu is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class nec_selection : MonoBehaviour {

    public GameObject adv_panel, main_menu_panel;
    /// <summary>
    /// Indexed by the text field arrays, so coins_count and buy_prices need at least as many
    /// entries as their matching field arrays.
    /// </summary>
    public int[] coins_count;
    public string[] buy_prices;
    public static int pack_one_coins;
    public Text[] pack_coins_text_fields;
    public Text[] pack_price_text_fields;
    GameObject prev_panel;
    GameObject ads_obj;
    void Start() {
        assign_values();
        ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
    }
    void Awake() {
        assign_values();
    }
    public void ok_pressed() {
        print("OK");
        // adv_panel is restored only when returning to an active main menu; other panels come back
        // without it.
        if (main_menu_panel != null && main_menu_panel.activeInHierarchy && adv_panel != null) {
            adv_panel.SetActive(true);
        }
        gameObject.SetActive(false);
    }

    void show_val() {
        // Calls show on every show_values component that FindObjectsOfType finds, which covers
        // only active objects.
        show_values[] coin_labels = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values elem in coin_labels) {
            elem.show();
        }
    }

    public void set_prev_panel(GameObject panel) {
        prev_panel = panel;
    }
    /// <summary>
    /// Every buy method first passes this object through get_callback_gameobject, then sends its
    /// own purchase message; if no "ads_obj" object exists, nothing is sent.
    /// </summary>
    public void buy_coins_pack_one() {
        Debug.Log("pack one");
        if (ads_obj == null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null) {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_1");
        }

    }
    public void buy_coins_pack_two() {
        Debug.Log("pack two");
        if (ads_obj == null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null) {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_2");
        }

    }
    public void buy_coins_pack_three() {
        Debug.Log("pack three");
        if (ads_obj == null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null) {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_3");
        }

    }
    public void buy_coins_pack_fourth() {
        Debug.Log("pack fourth");
        if (ads_obj == null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null) {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_4");
        }

    }
    public void buy_coins_pack_fifth() {
        Debug.Log("pack fifth");
        if (ads_obj == null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null) {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_5");
        }

    }

    /// <summary>
    /// When called from Awake, ads_obj is still unset, so the tag lookup happens here; Start then
    /// assigns it again.
    /// </summary>
    public void assign_values() {
        for (int i = 0; i < pack_coins_text_fields.Length; i++) {
            pack_coins_text_fields[i].text = coins_count[i].ToString();

        }

        for (int i = 0; i < pack_price_text_fields.Length; i++) {
            pack_price_text_fields[i].text = buy_prices[i];

        }
        if (ads_obj == null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null) {
            ads_obj.SendMessage("get_values_of_coins");
        }
    }
}
