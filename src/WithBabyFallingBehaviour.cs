/// <summary>
/// Destroys the bubble at once with no delay instead of letting it fall.
/// </summary>
public class WithBabyFallingBehaviour : FallingBehaviour
{
    public override void falling(Bubble bubble)
    {
        bubble.simpleDestroy(0f, true, false, false);
    }
}
