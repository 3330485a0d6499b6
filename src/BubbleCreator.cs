/*
 * Builds every bubble the same way and gives it its type afterwards: create makes the object with
 * a scaled sprite, a label over it, a trigger sphere and a disabled FallingBubble, then setUp
 * picks the colour, sprite name, particles and behaviours for the BubbleTypes index and hands them
 * to Bubble.init. Grid bubbles and free bubbles differ only in parent, layer and the kinematic
 * rigidbody. changeBubble reruns setUp on an existing bubble, so retyping keeps its object,
 * collider and layer.
 */
using UnityEngine;

/// <summary>
/// Makes the bubble object of a BubbleTypes index (sprite, label, collider) and gives it the
/// colour, particles and behaviours of its type. Grid bubbles are its children; a free bubble
/// (for the hand or fireworks) is a root with a rigidbody, for its caller to place.
/// </summary>
public class BubbleCreator : MonoBehaviour
{
    /// <summary>
    /// A free bubble: made with no parent on the MovingBubble layer, with a kinematic rigidbody
    /// without gravity that code moves directly and that lets its trigger sphere report contacts.
    /// </summary>
    public Bubble createBubble(int index)
    {
        Bubble bubble = create(index, "MovingBubble", null);
        Rigidbody body = bubble.gameObject.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        return bubble;
    }

    /// <summary> A bubble under the grid; counted in counterTypes when count is set. </summary>
    public Bubble createBubble(int index, string layerName, bool count, CounterTypes counterTypes)
    {
        // Grid bubbles are parented to this creator's transform and start at its local origin.
        Bubble bubble = create(index, layerName, transform);
        if (count && counterTypes != null)
        {
            counterTypes.addedBubbles(bubble);
        }
        return bubble;
    }

    /// <summary> Turns a bubble into another type in place (ice thawing, undo), recounting it when count is set. </summary>
    public static void changeBubble(Bubble bubble, int index, bool count, CounterTypes counterTypes)
    {
        // The bubble is reported removed while it still has its old type, and added again once
        // setUp has given it the new one.
        if (count && counterTypes != null)
        {
            counterTypes.removedBubbles(bubble);
        }
        setUp(bubble, index);
        if (count && counterTypes != null)
        {
            counterTypes.addedBubbles(bubble);
        }
    }

    /// <summary>
    /// The lowercased enum name, so BubbleTypes.Cyan gives bubble_cyan; an index with no enum
    /// member gives its number instead, as bubble_99.
    /// </summary>
    public static string getSpriteName(int index)
    {
        return "bubble_" + ((BubbleTypes)index).ToString().ToLower();
    }

    /// <summary> Plain, prison, plus and toxic bubbles have a colour; Mathcing matches any; the rest none. </summary>
    public static Bubble.ColorBubble getColor(int index)
    {
        // The ranges depend on enum order; plain colours cast directly, while plus and toxic types
        // subtract their range start, so the first plus or toxic type gives colour value 0.
        if (index >= (int)BubbleTypes.Cyan && index <= (int)BubbleTypes.Pink)
        {
            return (Bubble.ColorBubble)index;
        }
        if (index >= (int)BubbleTypes.PlusCyan && index <= (int)BubbleTypes.PlusPink)
        {
            return (Bubble.ColorBubble)(index - (int)BubbleTypes.PlusCyan);
        }
        if (index >= (int)BubbleTypes.ToxicCyan && index <= (int)BubbleTypes.ToxicPink)
        {
            return (Bubble.ColorBubble)(index - (int)BubbleTypes.ToxicCyan);
        }
        if (isPrison(index))
        {
            // A prison colour is parsed from the type name after its Prison prefix, so each such
            // member must end in a ColorBubble name or Enum.Parse throws.
            return (Bubble.ColorBubble)System.Enum.Parse(typeof(Bubble.ColorBubble), ((BubbleTypes)index).ToString().Substring("Prison".Length));
        }
        if (index == (int)BubbleTypes.Mathcing)
        {
            return Bubble.ColorBubble.Universal;
        }
        return Bubble.ColorBubble.Nonreacting;
    }

    private static bool isPrison(int index)
    {
        return index >= 16 && index <= 22;
    }

    private Bubble create(int index, string layerName, Transform parent)
    {
        GameObject go = new GameObject("Bubble");
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        Bubble bubble = go.AddComponent<Bubble>();
        // The sprite is scaled to the bubble diameter and the label to half of it, one depth above
        // so the text draws over the sprite.
        bubble.sprite = addChild<UISprite>(go, "Sprite", GameScreenConsts.DiameterBubble);
        bubble.sprite.depth = NGUIDepthConsts.BubbleInGridDepth;
        bubble.label = addChild<UILabel>(go, "Label", GameScreenConsts.DiameterBubble / 2f);
        bubble.label.depth = NGUIDepthConsts.BubbleInGridDepth + 1;

        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        // The sphere sits on the unscaled root, so its radius is multiplied by the sprite's scale,
        // the bubble diameter, to match the drawn size.
        sphere.radius = GameScreenConsts.BubbleColliderRadius * bubble.sprite.transform.localScale.x;

        go.AddComponent<FallingBubble>().enabled = false;
        setUp(bubble, index);
        bubble.changeLayer(layerName);
        return bubble;
    }

    /// <summary> The sprite is sized as MakePixelPerfect sizes a bubble of the atlas. </summary>
    private static T addChild<T>(GameObject parent, string name, float size) where T : UIWidget
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = new Vector3(size, size, 1f);
        return child.AddComponent<T>();
    }

    /// <summary> The colour, look, particles and behaviours of each type. </summary>
    private static void setUp(Bubble bubble, int index)
    {
        BubbleTypes type = (BubbleTypes)index;
        Bubble.ColorBubble color = getColor(index);
        InitBehaviour init = new SimpleInitBehaviour();
        // Colourless types get no interaction; StoneBreaker and TNT replace the interaction in the
        // switch below.
        InteractionBehaviour interaction = color == Bubble.ColorBubble.Nonreacting ? (InteractionBehaviour)new NoneInteraction() : new ColorInteraction();
        NeighborsDestroyedBehaviour neighbors = new NoneNeighborsDestroyedBehaviour();
        ContiguityBehaviour contiguity = new NoneContiguityBehaviour();
        DestroyBehaviour destroy = new SimpleDestroyBehaviour();
        FallingBehaviour falling = new SimpleFallingBehaviour();
        string idle = string.Empty;
        string destroyParticle = string.Empty;

        // Steps run in order and later ones overwrite: prison types get prison init, destroy and
        // falling, the plus and toxic ranges then replace destroy, and the switch sets the rest.
        if (isPrison(index) || type == BubbleTypes.StonePrison || type == BubbleTypes.SteelPrison || type == BubbleTypes.SnowPrison)
        {
            init = new PrisonInitBehaviour();
            destroy = new WithBabyDestroyBehaviour();
            falling = new WithBabyFallingBehaviour();
            idle = "prison";
        }
        if (index >= (int)BubbleTypes.PlusCyan && index <= (int)BubbleTypes.PlusPink)
        {
            destroy = new BonusBubblesBehaviour();
        }
        if (index >= (int)BubbleTypes.ToxicCyan && index <= (int)BubbleTypes.ToxicPink)
        {
            destroy = new ToxicBehaviour();
        }
        switch (type)
        {
            case BubbleTypes.Snow:
                neighbors = new IceNeighborsDestroyedBehaviour();
                idle = destroyParticle = "ice";
                break;
            // SnowPrison keeps the prison init, destroy and falling, but the switch overwrites its
            // idle from prison to ice and adds ice-baby neighbour handling.
            case BubbleTypes.SnowPrison:
                neighbors = new IceBabyNeighborsDestroyedBehaviour();
                idle = destroyParticle = "ice";
                break;
            case BubbleTypes.SnowToxic:
                neighbors = new IceToxicNeighborsDestroyedBehaviour();
                idle = destroyParticle = "ice";
                break;
            case BubbleTypes.Steel:
                idle = "steel";
                break;
            case BubbleTypes.Lightning:
                contiguity = new LightningContiguityBehaviour();
                destroyParticle = "lightning";
                break;
            case BubbleTypes.Bats:
                contiguity = new BatsContiguityBehaviour();
                idle = "bat";
                break;
            case BubbleTypes.SneakPeek:
                contiguity = new SneakPeekContiguityBehaviour();
                break;
            case BubbleTypes.Sludge:
                init = new SludgeInitBehaviour();
                idle = "sludge";
                break;
            case BubbleTypes.Star:
                contiguity = new StarContiguityBehaviour();
                break;
            case BubbleTypes.Doom:
                contiguity = new DoomContiguityBehaviour();
                idle = "doom";
                break;
            case BubbleTypes.StoneBreaker:
                interaction = new StoneBreakerInteraction();
                destroyParticle = "stonebreaker";
                break;
            case BubbleTypes.Mathcing:
                destroyParticle = "mathing";
                break;
            case BubbleTypes.TNT:
                interaction = new DestroyNeighborsInteraction();
                destroyParticle = "tnt";
                break;
        }

        // An empty particle name is passed where a type has none, and falling always gets the
        // empty name.
        bubble.sprite.spriteName = getSpriteName(index);
        bubble.particleIdle = ParticleReferantial.getIdleParticle(idle);
        bubble.particleDestroy = ParticleReferantial.getDestroyParticle(destroyParticle);
        bubble.particleFalling = ParticleReferantial.getFallingParticle(string.Empty);
        // init comes last, after the sprite and particles are set; since changeBubble reuses this
        // method, retyping replaces behaviours and particles but not the collider, layer or
        // rigidbody.
        bubble.init(type, color, init, interaction, neighbors, contiguity, destroy, falling);
    }
}
