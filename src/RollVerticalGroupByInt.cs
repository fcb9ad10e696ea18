/// <summary>
/// Non-generic closing of RollVerticalGroup over int, adding no members.
/// </summary>
public class RollVerticalGroupByInt : RollVerticalGroup<int>
{
}
