/*
 * While enabled, listens for Google Play connection results and starts a sign-in, logging success
 * or failure. It subscribes before calling Login, so a result raised during TryLogin still reaches
 * OnAuthenticate.
 */
using UnityEngine;

public class UIGPGSConnection : MonoBehaviour {
    void OnEnable() {
        GooglePlayManager.Instance.OnConnect += OnAuthenticate;
        Login();
    }

    /// <summary>
    /// Unsubscribing keeps the manager from calling into this component after it is disabled.
    /// </summary>
    void OnDisable() {
        GooglePlayManager.Instance.OnConnect -= OnAuthenticate;
    }

    void Login() {
        // Already signed in: no OnConnect will come, so report it now.
        if (GooglePlayManager.Instance.ConnectionState == GooglePlayManager.EConnectionState.Connected) {
            OnAuthenticate(true);
        } else {
            GooglePlayManager.Instance.TryLogin(true);
        }
    }

    void OnAuthenticate(bool success) {
        if (success) {
            Debug.Log("Logged in!");
        } else {
            Debug.Log("Failed to Log in");
        }
    }
}
