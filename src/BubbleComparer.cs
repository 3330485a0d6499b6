using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Compares bubbles as references only, without the engine's overloaded equality, so it may be
/// used off the main thread (EnshrinedBubblesController runs there).
/// </summary>
public class BubbleComparer : IEqualityComparer<Bubble>
{
    public bool Equals(Bubble x, Bubble y)
    {
        return ReferenceEquals(x, y);
    }

    public int GetHashCode(Bubble bubble)
    {
        return RuntimeHelpers.GetHashCode(bubble);
    }
}
