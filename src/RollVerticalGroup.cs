using UnityEngine;

/// <summary>
/// Generic base of the roll groups; RollVerticalGroupByInt closes it over int.
/// </summary>
public class RollVerticalGroup<T> : MonoBehaviour
{
}
