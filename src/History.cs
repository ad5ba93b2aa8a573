using System.Collections.Generic;

/// <summary>
/// A stack of scene build indices, pushed on every scene load but going back.
/// </summary>
public class History : Singleton<History>
{
    private readonly Stack<int> entries = new Stack<int>();

    public void Push(int buildIndex)
    {
        entries.Push(buildIndex);
    }

    /// <summary>
    /// Takes the newest entry; null when there is none.
    /// </summary>
    public object Pop()
    {
        if (entries.Count == 0)
        {
            return null;
        }

        return entries.Pop();
    }
}
