/*
 * Runs the main menu: Start seeds default PlayerPrefs values, picks the opening panel (language
 * picker on first launch, weapon selection when GameManager1 asks for it, main menu otherwise),
 * restores mute flags and keeps the screen awake in landscape. Button handlers then move between
 * panels, main menu to mission selection to level selection to weapon selection, most of them
 * sending "Click" to the main camera. The chosen mission and level combine into one level number
 * written to GameManager.level_no. Exit, rating and sharing flows read and write PlayerPrefs keys
 * that persist across sessions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class main_menu_1 : MonoBehaviour {
    /// <summary>
    /// Start overwrites this default with the stored "levels_unlocked" value.
    /// </summary>
    private int levels_unlocked = 1;
    /// <summary>
    /// Stride between missions when building the global level number in level_btn_pressed.
    /// </summary>
    public static int levels_in_mission = 40;
    /// <summary>
    /// Static, so the mission picked on the mission panel is still readable when level_btn_pressed
    /// runs and after scene changes within the same run.
    /// </summary>
    public static int mission_no;
    /// <summary>
    /// Mirror the PlayerPrefs strings "Music" and "Sound", where "yes" means muted.
    /// </summary>
    bool isMusicMute;
    bool isSoundMute;

    public GameObject level_selection_panel, setting_menu_panel, main_menu_panel, mission_selection_panel, Weapon_Selection, rate_us_panel, want_to_rate;
    public GameObject adv_panel, languages_panel, share_panel, header_panel, nec_panel, store, store_panel, store_button;
    int level_no;
    GameObject ads_obj;
    /// <summary>
    /// Set only on first launch, so the later else branch does not show adv_panel over the language
    /// picker.
    /// </summary>
    bool first_time;
    public GameObject env_obj;
    void Awake() {
    }

    void Start() {
        // Must run before any key is read below, so defaults such as coins exist on a fresh
        // install.
        set_player_prefs();
        // The key's presence, not its value, marks an earlier launch; it is written at once, so
        // only the very first Start shows the language panel.
        if (!PlayerPrefs.HasKey("first_time")) {
            PlayerPrefs.SetInt("first_time", 1);
            header_panel.SetActive(false);
            languages_panel.SetActive(true);
            first_time = true;
        } else {
            main_menu_panel.SetActive(true);
            adv_panel.SetActive(true);
            header_panel.SetActive(true);
        }

        if (!PlayerPrefs.HasKey("yes_no_rate_us")) {
            // -1 means the player has not yet answered the rating question; exit keeps offering
            // want_to_rate while it stays -1.
            PlayerPrefs.SetInt("yes_no_rate_us", -1);
        }
        // Any value other than "yes", including an unset key, leaves music unmuted.
        if (PlayerPrefs.GetString("Music") == "yes")
        {// for music mute
            isMusicMute = true;
        }
        else
        {
            isMusicMute = false;
        }
        if (PlayerPrefs.GetString("Sound") == "yes")
        {// for sounds mute
            isSoundMute = true;
        }
        else
        {
            isSoundMute = false;
        }
        if (!PlayerPrefs.HasKey("levels_unlocked"))
            PlayerPrefs.SetInt("levels_unlocked", 1);
        levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
        // One-shot flag: clearing it here means only the first Start after it was set opens weapon
        // selection directly.
        if (GameManager1.make_weapon_selection) {
            GameManager1.make_weapon_selection = false;
            main_menu_panel.SetActive(false);
            if (read_date.dev_release) {
                show_ads();
            }
            Weapon_Selection.SetActive(true);
        } else {
            if (!first_time) {
                adv_panel.SetActive(true);
            }
        }

        // Looked up by tag; when no such object exists ads_obj stays null, and remove_ads looks it
        // up again later.
        if (GameObject.FindGameObjectWithTag("ads_obj") != null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (env_obj != null) {
            env_obj.SetActive(true);
        } else {
            Debug.Log("main_menu env_obj is missing");
        }


        // Keeps the device from dimming or locking while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
    }

    public void play_btn_presssed() {


        main_menu_panel.SetActive(false);
        adv_panel.SetActive(false);
        mission_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }
    public void store_button_pressed()
    {
        store_panel.SetActive(true);
        store_button.SetActive(false);
    }
    public void store_panel_back()
    {
        store_panel.SetActive(false);
        store_button.SetActive(true);
    }
    public void setting_btn_pressed() {
        if (read_date.dev_release) {
            show_ads();
        }
        main_menu_panel.SetActive(false);
        setting_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }



    public void exit() {
        if (read_date.dev_release) {
            show_ads();
        }

        // With yes_no_rate_us at -1 both want_to_rate and share_panel open, since -1 also falls
        // into the else branch below; at 1 the rate panel opens until rate_us_propmt is set, then
        // the share panel.
        if (PlayerPrefs.GetInt("yes_no_rate_us") == -1) {
            want_to_rate.SetActive(true);
        }

        if (PlayerPrefs.GetInt("yes_no_rate_us") == 1) {
            if (PlayerPrefs.GetInt("rate_us_propmt", 0) == 0) {
                rate_us_panel.SetActive(true);
            } else {
                share_panel.SetActive(true);
            }
        } else {
            share_panel.SetActive(true);
        }
    }

    public void rate_us_btn_pressed() {
        Application.OpenURL(links.rate_us_link);
        // Marking the prompt as used makes later exits show the share panel instead of the rate
        // panel.
        PlayerPrefs.SetInt("rate_us_propmt", 1);
        Camera.main.SendMessage("Click");
    }

    public void more_game_pressed() {
        Application.OpenURL(links.more_games_link);
        Camera.main.SendMessage("Click");
    }

    public void mission_btn_pressed(int mission_no_pressed) {
        mission_no = mission_no_pressed;
        mission_selection_panel.SetActive(false);
        level_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }
    public void back_of_mission_pressed() {
        main_menu_panel.SetActive(true);
        adv_panel.SetActive(true);
        mission_selection_panel.SetActive(false);
        Camera.main.SendMessage("Click");
    }

    public void level_btn_pressed(int level_no_pressed) {
        if (read_date.dev_release) {
            show_ads();
        }
        level_no = level_no_pressed;
        // Level indices are offset by mission; for example mission 2, level 5 gives 5 + 2 * 40 =
        // 85.
        level_no = level_no + mission_no * levels_in_mission;
        GameManager.level_no = level_no;
        level_selection_panel.SetActive(false);
        Weapon_Selection.SetActive(true);
        Camera.main.SendMessage("Click");
    }

    public void back_of_level_selection_pressed() {
        level_selection_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }

    /// <summary>
    /// Toggles the flag, persists "yes" or "no", mirrors it into GameManager1.isMusicMute, then
    /// asks the button to swap its sprite via sprite_swap.
    /// </summary>
    public void music_clicked(GameObject button_clicked) {

        if (!isMusicMute) {
            Camera.main.SendMessage("Click");
            isMusicMute = true;
            PlayerPrefs.SetString("Music", "yes");
            GameManager1.isMusicMute = true;
        } else {
            Camera.main.SendMessage("Click");
            isMusicMute = false;
            PlayerPrefs.SetString("Music", "no");
            GameManager1.isMusicMute = false;
        }

        button_clicked.SendMessage("sprite_swap");
    }

    /// <summary>
    /// Same toggle as music_clicked for sounds, but the button receives sprite_swap2.
    /// </summary>
    public void sound_clicked(GameObject button_clicked) {
        if (!isSoundMute) {
            Camera.main.SendMessage("Click");
            isSoundMute = true;
            PlayerPrefs.SetString("Sound", "yes");
            GameManager1.isSoundMute = true;
        } else {
            Camera.main.SendMessage("Click");
            isSoundMute = false;
            PlayerPrefs.SetString("Sound", "no");
            GameManager1.isSoundMute = false;
        }
        button_clicked.SendMessage("sprite_swap2");
    }

    public void back_of_setting_pressed() {
        setting_menu_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }


    public void show_ads() {
        if (ads_obj != null) {
        }

    }

    public void open_more_games1() {
        Application.OpenURL(links.more_games_link1);
    }

    /// <summary>
    /// Serves both the first-launch picker and later changes from language_change; the choice is
    /// saved in PlayerPrefs and pushed to language_changer.language_number at once.
    /// </summary>
    public void language_selection_panel(int lang_id) {
        PlayerPrefs.SetInt("language_selected", lang_id);
        language_changer.language_number = lang_id;
        languages_panel.SetActive(false);
        header_panel.SetActive(true);
        main_menu_panel.SetActive(true);
    }
    public void language_change() {
        languages_panel.SetActive(true);
        header_panel.SetActive(false);
        main_menu_panel.SetActive(false);
    }
    public void share_game() {
        // FindObjectOfType returns the first active Share in the loaded scenes.
        Share share_obj = FindObjectOfType(typeof(Share)) as Share;
        share_obj.share_game();
    }

    public void close_main_menu_pressed() {
        Application.Quit();
    }
    public void privacy_btn() {
        Application.OpenURL(links.privacy_link);
    }

    /// <summary>
    /// Each key is written only when absent, so repeated calls never overwrite progress; a fresh
    /// install starts with 10 coins, two air strikes and two medic packs.
    /// </summary>
    public void set_player_prefs() {
        if (!PlayerPrefs.HasKey("total_coins"))
            PlayerPrefs.SetInt("total_coins", 10);
        if (!PlayerPrefs.HasKey("air_strike_count"))
            PlayerPrefs.SetInt("air_strike_count", 2);
        if (!PlayerPrefs.HasKey("medic_pack_count"))
            PlayerPrefs.SetInt("medic_pack_count", 2);
        if (!PlayerPrefs.HasKey("armour_selected"))
            PlayerPrefs.SetInt("armour_selected", -1);
        if (!PlayerPrefs.HasKey("armour_equipped"))
            PlayerPrefs.SetInt("armour_equipped", 0);

        if (!PlayerPrefs.HasKey("rate_us_propmt")) {
            PlayerPrefs.SetInt("rate_us_propmt", 0);
        }

    }

    public void open_nec_panel() {
        adv_panel.SetActive(false);
        nec_panel.SetActive(true);
    }

    /// <summary>
    /// The object tagged "store" receives prev_panel_rec once for each of these five panels that is
    /// active, in the order checked.
    /// </summary>
    public void open_store_panel() {

        adv_panel.SetActive(false);
        store.SetActive(true);
        if (main_menu_panel.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", main_menu_panel);
        }

        if (setting_menu_panel.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", setting_menu_panel);
        }

        if (Weapon_Selection.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", Weapon_Selection);
        }

        if (mission_selection_panel.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", mission_selection_panel);
        }

        if (level_selection_panel.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", level_selection_panel);
        }

    }
    public void fb_link() {
        Application.OpenURL(links.fb_link);
    }


    /// <summary>
    /// Retries the tag lookup because ads_obj may have been missing when Start ran.
    /// </summary>
    public void remove_ads() {

        Debug.Log("ads_removed");
        if (ads_obj == null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null) {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }

    /// <summary>
    /// 1 records yes and opens the rate panel, 0 records no and quits the application; any other
    /// value does nothing.
    /// </summary>
    public void yes_or_no(int answer) {
        if (answer == 1) {
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
            show_pop_up();
        } else if (answer == 0) {

            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 0);
            Application.Quit();
        }
    }

    public void show_pop_up() {
        rate_us_panel.SetActive(true);
    }
}
