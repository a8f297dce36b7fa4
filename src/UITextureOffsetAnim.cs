using UnityEngine;

/// <summary>
/// Scrolls the texture's uvRect by speed each second.
/// </summary>
[RequireComponent(typeof(UITexture))]
public class UITextureOffsetAnim : MonoBehaviour
{
    public float speed;

    private UITexture texture;

    void Awake()
    {
        texture = GetComponent<UITexture>();
    }

    void Update()
    {
        Rect rect = texture.uvRect;
        rect.x += speed * Time.deltaTime;
        texture.uvRect = rect;
    }
}
