/*
 * Holds only a debug flag shown in the inspector under a Debug header, and has no behaviour.
 */
using UnityEngine;

public class PlayFabManager : MonoBehaviour {

    [Header("Debug")]
    [SerializeField]
    bool debug = false;

}
