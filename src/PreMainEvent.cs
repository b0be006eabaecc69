/*
 * At startup, sizes the UI root and a full-screen texture to the screen in pixels, then loads the
 * scene made for that exact resolution. Any resolution not listed gets MainScene.
 */
using UnityEngine;

public class PreMainEvent : MonoBehaviour {
    public UIRoot mRoot;
    public GameObject mTex;

    // Use this for initialization
    void Start() {
        // Sets the manual, minimum and maximum heights all to the screen height, so the root keeps
        // one fixed height.
        mRoot.manualHeight = Screen.height;
        mRoot.maximumHeight = Screen.height;
        mRoot.minimumHeight = Screen.height;

        mTex.transform.localScale = new Vector3(Screen.width, Screen.height, 1);

        // iPhone 4S
        if (Screen.width == 640 && Screen.height == 960) {
            Application.LoadLevel("MainScene");
        }
        // iPhone 5
        else if (Screen.width == 640 && Screen.height == 1136) {
            Application.LoadLevel("MainSceneI5");
        }
        // iPhone 6
        else if (Screen.width == 750 && Screen.height == 1334) {
            Application.LoadLevel("MainSceneI6");
        }
        // Android 1080x1920
        else if (Screen.width == 1080 && Screen.height == 1920) {
            // 1080x1920 reuses the 750x1334 scene.
            Application.LoadLevel("MainSceneI6");
        }
        // iPad 1
        else if (Screen.width == 768 && Screen.height == 1024) {
            Application.LoadLevel("MainSceneHD");
        }
        // iPad 3
        else if (Screen.width == 1536 && Screen.height == 2048) {
            Application.LoadLevel("MainSceneHD");
        }
        else {
            // Default as iphone4
            Application.LoadLevel("MainScene");
        }
    }
}
