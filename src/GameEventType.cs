/// <summary>
/// Events sent through EventManager.
/// </summary>
public enum GameEventType
{
    /// <summary>Debug key code (int).</summary>
    GM,
    /// <summary>A RollVerticalGroup2Item woke up (the item).</summary>
    NewRollVerticalGroup2Item,
    /// <summary>Server time in Unix seconds (long).</summary>
    OnNetTimeChange,
    /// <summary>Network up or down (bool).</summary>
    NetStatus,
}
