using UnityEngine;

public class UIGPGSConnection : MonoBehaviour {
    void OnEnable() {
        Login();
    }

    void Login() {
    }

    /// <summary>
    /// Only logs the outcome.
    /// </summary>
    void OnAuthenticate(bool success) {
        if (success) {
            Debug.Log("Logged in!");
        } else {
            Debug.Log("Failed to Log in");
        }
    }
}
