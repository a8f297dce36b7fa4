/*
 * Flickers a set of sprites by resetting each one's alpha every waitInterval seconds, offsetting
 * each sprite's phase so they do not change together.
 */
using UnityEngine;

public class NeonLights : MonoBehaviour {

    [Header("Sprites")]
    [SerializeField]
    private UISprite[] sprites;

    private float timer;

    [Header("Config")]
    [SerializeField]
    private float waitInterval = 1f;
    [SerializeField]
    private float fadeTime = 3f;
    [Range(0, 1)]
    [SerializeField]
    private float intensity = 0.2f;
    [SerializeField]
    [Range(0,1)]
    private float deltaBetweenLights = 0.1f;



	void Start () {
        timer = 0;
	}
	
	void Update () {
        timer += Time.deltaTime;

        if(timer >= waitInterval)
        {
            timer = 0;
            FadeLights();
        }
	}

    void FadeLights()
    {
        for(int i = 0; i < sprites.Length; i ++)
        {
            // PingPong returns a value from 0 to intensity, so alpha lands between 1 minus
            // intensity and 1; with intensity 0.2, each sprite's alpha is between 0.8 and 1.
            float alpha = Mathf.PingPong(Time.time + i * deltaBetweenLights, intensity);
            sprites[i].color = new Color(1, 1, 1, 1 - intensity + alpha);
        }
    }
}
