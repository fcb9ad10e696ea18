/*
 * Announces itself through the event manager on Awake. An owner then registers a callback, and
 * RefreshData stores the given index as CurID before passing that index to the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class RollVerticalGroup2Item : MonoBehaviour
{
    public string itemType;
    int curID;
    public int CurID => curID;
    System.Action<int> onRefreshData;
    void Awake()
    {
        SingletonBase<EventManager>.Instance.BroadCastEvent(GameEventType.NewRollVerticalGroup2Item, this);
    }
    public void RegisterRefreshData(System.Action<int> _ac)
    {
        onRefreshData = _ac;
    }
    public void RefreshData(int idx)
    {
        curID = idx;
        onRefreshData?.Invoke(idx);
    }
}
