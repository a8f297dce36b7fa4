/*
 * Spawns sprite particles under this object at the mouse position or a fixed position, with an
 * optional random push; a click can trigger a spawn when testing is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPhysicsParticleMgr : MonoBehaviour {

    public static UIPhysicsParticleMgr Instance = null;

    [SerializeField]
    private GameObject prefab;
    [SerializeField]
    private bool addForce;
    [SerializeField]
    private Vector2 forceYRange;
    [SerializeField]
    private Vector2 forceXRange;
    [SerializeField]
    private Camera cam;
    [SerializeField]
    private bool testSpawnOnClick;
    [SerializeField]
    private bool useSpawnPos;
    [SerializeField]
    private Vector2 spawnPos;
    [SerializeField]
    private float scale = 0.3f;

    List<GameObject> particlesList = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

	void Update () {
        if (testSpawnOnClick && Input.GetButtonDown("Fire1"))
        {
            Spawn();
        }
	}

    public void Spawn()
    {
        Vector3 pos = Input.mousePosition;
        // Shifts screen pixels to center-origin coordinates: a click at (100, 50) on an 800x600
        // screen becomes (-300, -250).
        pos.x -= Screen.width * 0.5f;
        pos.y -= Screen.height * 0.5f;

        if (useSpawnPos)
        {
            pos = spawnPos;
        }

        GameObject go = Instantiate(prefab);
        particlesList.Add(go);
        go.transform.parent = transform;
        go.transform.localPosition = pos;
        go.GetComponent<UISprite>().MakePixelPerfect();
        // Applied after MakePixelPerfect, so this assignment decides the final scale.
        go.transform.localScale = Vector3.one * scale;

        if (addForce)
        {
            // The prefab needs a 3D Rigidbody here; the force uses random x and y values from the
            // configured ranges and no z.
            Rigidbody rb = go.GetComponent<Rigidbody>();
            float x = Random.Range(forceXRange.x, forceXRange.y);
            float y = Random.Range(forceYRange.x, forceYRange.y);
            Vector3 forceVector = new Vector3(x, y, 0);
            rb.AddForce(forceVector);
        }
    }
}
