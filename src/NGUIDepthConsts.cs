/// <summary>
/// Widget depths of the bubbles; a higher depth is drawn in front.
/// </summary>
public static class NGUIDepthConsts
{
    public const int BubbleInGridDepth = 10;
    public const int FallingBubble = 20;
    public const int MovingBubble = 30;
    public const int BubbleInHand = 40;
}
