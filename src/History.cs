using System.Collections.Generic;

/// <summary>
/// A stack of scene build indices, pushed on every scene load.
/// </summary>
public class History : Singleton<History>
{
    private readonly Stack<int> entries = new Stack<int>();

    public void Push(int buildIndex)
    {
        entries.Push(buildIndex);
    }

    /// <summary>
    /// Leaves the entry in place; null when there is none.
    /// </summary>
    public object Peek()
    {
        if (entries.Count == 0)
        {
            return null;
        }

        return entries.Peek();
    }
}
