using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns one effect prefab per FxType under this transform and plays the sound of the same name.
/// </summary>
public class FxMgr : MonoBehaviour
{
    public static FxMgr Instance;

    [SerializeField]
    private GameObject[] prefabs = new GameObject[System.Enum.GetValues(typeof(FxType)).Length];
    [SerializeField]
    private float lifetime = 1f;

    void Awake()
    {
        Instance = this;
    }

    public void SpawnFx(FxType type)
    {
        GameObject go = Instantiate(prefabs[(int)type]);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        StartCoroutine(DestroyAfterLifetime(go));

        SfxMgr.Instance.PlaySfx((SfxType)System.Enum.Parse(typeof(SfxType), type.ToString()));
    }

    IEnumerator DestroyAfterLifetime(GameObject go)
    {
        yield return new WaitForSecondsRealtime(lifetime);
        Destroy(go);
    }
}
