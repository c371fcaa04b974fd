/*
 * Button handlers for the main menu, each opening an external web page in the browser or loading
 * the next scene in build order.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {

	public void btnFB () {
        Application.OpenURL ("https://www.Facebook.com");
    }

    public void btnTW () {
        Application.OpenURL ("https://www.Twitter.com");
    }

    public void btnGP () {
        Application.OpenURL ("https://www.plus.google.com");
    }

    public void NextLevel () {
        // The next level is the scene whose build index is one past the current scene's.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
