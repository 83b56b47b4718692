/*
 * Drives a loading screen: a coroutine loads a scene asynchronously with activation held back,
 * mirrors progress onto a fill bar and a percentage label, and lets the new scene activate only
 * once loading reaches its ready point and counter has reached 15. Update animates the label's
 * dots every eight frames through assign_string, which switches to a completion message once the
 * coroutine sets loaded. OnEnable clears loaded and hides each non-null object in objs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ArabicSupport;

public class loading_text : MonoBehaviour {
    public UnityEngine.UI.Text loading_string;
    int changer;
    int looper;
    public static int started = 0;

    public GameObject[] objs;
    public UnityEngine.UI.Text percentage_loaded;
    public UnityEngine.UI.Image loading_bar;
    bool loaded;
    bool next_pressed;
    int counter;
    void Start() {
        counter = 0;
    }
    /// <summary>
    /// Runs on every enable, so a reused loading screen starts with loaded false; counter is only
    /// reset in Start, not here.
    /// </summary>
    void OnEnable() {
        loaded = false;
        if (objs.Length > 0) {
            foreach (GameObject obj in objs) {
                if (obj != null) {
                    obj.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// looper counts frames, so changer advances once per eight frames; at 60 fps the dots change
    /// about 7.5 times a second.
    /// </summary>
    void Update() {
        looper++;
        if (looper >= 8) {
            looper = 0;
            changer += 1;
            assign_string();
        }
    }

    public void start_loading(string scene_name) {
        StartCoroutine(AsynchronousLoad(scene_name));
    }

    public void start_loading_loaded() {
        string game_scene_name = SceneManager.GetActiveScene().name;
        StartCoroutine(AsynchronousLoad(game_scene_name));
    }

    IEnumerator AsynchronousLoad(string scene) {
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // With activation disabled, Unity holds progress at 0.9 and isDone stays false, so the
        // loop below keeps running until loaded is set.
        ao.allowSceneActivation = false;

        while (!ao.isDone && !loaded) {
            // Dividing by 0.9 maps Unity's 0–0.9 loading range onto 0–1; for example 0.45 gives
            // 0.5, shown as "50%".
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            loading_bar.fillAmount = progress;
            int percentage = (int)(progress * 100f);
            // At the ready point the bar sits at 0.98 with "99%" while counter rises by one per
            // frame; at 15 the label reads Done and activation is released.
            if (ao.progress == 0.9f) {
                loading_bar.fillAmount = 1;
                if (counter >= 15) {
                    loaded = true;
                    percentage_loaded.text = "Done";
                    loading_bar.fillAmount = 1f;
                    ao.allowSceneActivation = true;
                } else {
                    loading_bar.fillAmount = 0.98f;
                    counter += 1;
                    percentage_loaded.text = "99%";
                }
            } else {
                percentage_loaded.text = percentage.ToString() + "%";
            }
            yield return null;

        }
    }

    public void onlick_next_pressed() {
        if (loaded) {
            next_pressed = true;
        }
    }

    /// <summary>
    /// changer % 3 picks the dot count: 0 gives three dots, 1 gives one, 2 gives two; for example
    /// changer 4 shows "LOADING .".
    /// </summary>
    public void assign_string() {
        if (!loaded) {
            if (changer % 3 == 0) {
                loading_string.text = "LOADING ...";
            } else if (changer % 3 == 1) {
                loading_string.text = "LOADING .";
            } else {
                loading_string.text = "LOADING ..";
            }
        } else {
            loading_string.text = "Wait! Loading Completed";
        }
    }
}
