/// <summary>
/// Lets a bubble fall by enabling its FallingBubble component.
/// </summary>
public class SimpleFallingBehaviour : FallingBehaviour
{
    public override void falling(Bubble bubble)
    {
        bubble.gameObject.GetComponent<FallingBubble>().enabled = true;
    }
}
