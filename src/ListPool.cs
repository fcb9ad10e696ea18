using System.Collections.Generic;

/// <summary>
/// Keeps released lists, cleared, for reuse.
/// </summary>
public static class ListPool<T>
{
    private static readonly Stack<List<T>> s_Pool = new Stack<List<T>>();

    public static void Release(List<T> list)
    {
        list.Clear();
        s_Pool.Push(list);
    }
}
