/*
 * Forwards an item's button events to MyProfile, passing the item type of the UIItem on the same
 * object as an integer and spawning effects first. RequireComponent keeps that UIItem present.
 */
using UnityEngine;

[RequireComponent(typeof(UIItem))]
public class UIItemListener : MonoBehaviour
{

    UIItem item;

    void Awake()
    {
        item = GetComponent<UIItem>();
    }

    public void OnStartWorking()
    {
        UIPhysicsParticleMgr.Instance.Spawn();
        FxMgr.Instance.SpawnFx(FxType.Sparks);

        MyProfile.Instance.StartWorking((int)item.itemType);
    }

    public void OnLevelUp()
    {
        FxMgr.Instance.SpawnFx(FxType.Bills);
        FxMgr.Instance.SpawnFx(FxType.Sparks);

        MyProfile.Instance.LevelUp((int)item.itemType);
        // Calls OnScale on this object and all its children. DontRequireReceiver avoids an error
        // when no component handles it.
        BroadcastMessage("OnScale", SendMessageOptions.DontRequireReceiver);
    }

    public void OnBuyItem()
    {
        FxMgr.Instance.SpawnFx(FxType.Sparks);

        MyProfile.Instance.OnBuyItem((int)item.itemType);
    }
}
