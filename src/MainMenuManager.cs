using UnityEngine;

public class MainMenuManager : MonoBehaviour {

	public void btnFB () {
        Application.OpenURL ("www.Facebook.com");
    }

    public void btnTW () {
        Application.OpenURL ("www.Twitter.com");
    }

    public void btnGP () {
        Application.OpenURL ("www.plus.google.com");
    }

    public void NextLevel () {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
