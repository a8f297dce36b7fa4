/*
 * Resets a group of child 2D rigidbodies to their starting local positions each time the object is
 * enabled, then lets them fall again under a configured gravity.
 */
using UnityEngine;
using System.Collections;

public class UIPhysicsGoldChips : MonoBehaviour 
{
    Rigidbody2D[] rigidbodies;
    Vector3[] originalPos;
    [SerializeField]
    private Vector2 gravity;

    void Awake () 
    {
        rigidbodies = GetComponentsInChildren<Rigidbody2D>();

        originalPos = new Vector3[rigidbodies.Length];

        for(int i = 0; i < rigidbodies.Length; i ++)
        {
            originalPos[i] = rigidbodies[i].transform.localPosition;
        }
    }

    void OnEnable()
    {
        // Physics2D.gravity is global, so this changes gravity for every 2D body in the scene.
        Physics2D.gravity = gravity;
        StartCoroutine(ResetPhysics());
    }

    void OnDisable()
    {

    }

    IEnumerator ResetPhysics()
    {
        for(int i = 0; i < rigidbodies.Length; i ++)
        {
            // Each body stays kinematic for one frame so the position reset sticks before
            // simulation resumes.
            rigidbodies[i].isKinematic = true;

            rigidbodies[i].velocity = Vector2.zero;
            rigidbodies[i].angularVelocity = 0;
            rigidbodies[i].transform.localPosition = originalPos[i];
        }

        yield return new WaitForEndOfFrame();

        for(int i = 0; i < rigidbodies.Length; i ++)
        {
            rigidbodies[i].isKinematic = false;
        }
    }
}
