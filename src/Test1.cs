using Framework;
using VELBEVEX;
using UnityEngine;
using UnityEngine.Events;

public class Test1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        var iden = Application.identifier;
        var aa = Application.version;
        var ver = Application.productName;
        var com = Application.companyName;
        Debug.Log("APPVer :" + aa);
        Debug.Log("ProName :" + ver);
        Debug.Log("CompName :" + com);
        // TimeStampSec is in seconds, and the next lines convert it to a readable date for
        // comparison.
        Debug.Log(TimeManager.Instance.TimeStampSec);
        // Invariant format info keeps the digits and separators the same on any device culture.
        Debug.Log("time :" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",
            System.Globalization.DateTimeFormatInfo.InvariantInfo));
        Debug.Log("time2 :" + VELBEVEX.Common.UnixTimeToDateTime(TimeManager.Instance.TimeStampSec).ToString("yyyy-MM-dd HH:mm:ss",
            System.Globalization.DateTimeFormatInfo.InvariantInfo));
        // Logs the new value each time OnNetTimeChange is broadcast with a long.
        EventManager.Instance.AddListener<long>(GameEventType.OnNetTimeChange, (long Time) =>
        {
            Debug.Log(Time);
        });
    }

    // Update is called once per frame
    void Update()
    {
    }
}
