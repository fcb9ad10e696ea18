/*
 * Logs app metadata, the TimeManager timestamp and the local time at Start, then subscribes to
 * OnNetTimeChange and logs each time value it delivers.
 */
using Framework;
using VELBEVEX;
using UnityEngine;
using UnityEngine.Events;

public class Test1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        var identifier = Application.identifier;
        var version = Application.version;
        var productName = Application.productName;
        var companyName = Application.companyName;
        Debug.Log("APPVer :" + version);
        Debug.Log("ProName :" + productName);
        Debug.Log("CompName :" + companyName);
        Debug.Log(TimeManager.Instance.TimeStampSec);
        // InvariantInfo keeps the date format independent of the device culture.
        Debug.Log("time :" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",
            System.Globalization.DateTimeFormatInfo.InvariantInfo));
        // Converts the TimeManager seconds with UnixTimeToDateTime, so this line can be compared
        // with the local time logged above.
        Debug.Log("time2 :" + VELBEVEX.Common.UnixTimeToDateTime(TimeManager.Instance.TimeStampSec).ToString("yyyy-MM-dd HH:mm:ss",
            System.Globalization.DateTimeFormatInfo.InvariantInfo));
        EventManager.Instance.AddListener<long>(GameEventType.OnNetTimeChange, (long time) =>
        {
            Debug.Log(time);
        });
    }

    // Update is called once per frame
    void Update()
    {
    }
}
