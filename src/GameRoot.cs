/*
 * Starts the app through AppEntry.Startup on Start, timing it with stopwatch id 1, and calls
 * AppEntry.OnDestroy when destroyed. Each frame, the O, P and L keys broadcast a GM event carrying
 * 1, 2 or 3.
 */
using Framework;
using UnityEngine;

public class GameRoot : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Screen.fullScreen = false;
        
        // The same id 1 is passed to EndStopwatch after startup returns.
        TimeManager.Instance.StartStopwatch(1, "AppEntry.Startup()");
        AppEntry.Startup();
        TimeManager.Instance.EndStopwatch(1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
            EventManager.Instance.BroadCastEvent(GameEventType.GM, 1);
        if (Input.GetKeyDown(KeyCode.P))
            EventManager.Instance.BroadCastEvent(GameEventType.GM, 2);
        if (Input.GetKeyDown(KeyCode.L))
            EventManager.Instance.BroadCastEvent(GameEventType.GM, 3);
    }

    void OnDestroy()
    {
        AppEntry.OnDestroy();
    }
}
