using UnityEngine;

/// <summary>
/// Shows a baby freed from its prison bubble: it drops out of the scene from where the prison
/// was. Made on first use, like ParticleCreator.
/// </summary>
public class BabyCreator : MonoBehaviour
{
    /// <summary> A grid bubble's size on screen. </summary>
    private const float Size = GameScreenConsts.DiameterBubble * GameScreenConsts.ScaleBubbleGrid;
    private const float FallTime = 1.2f;

    private static BabyCreator _runtime;

    public static BabyCreator runtime
    {
        get
        {
            if (_runtime == null)
            {
                _runtime = new GameObject("BabyCreator").AddComponent<BabyCreator>();
            }
            return _runtime;
        }
    }

    /// <summary> position is in world space. </summary>
    public void createBaby(Vector3 position, string layerName)
    {
        GameObject baby = new GameObject("Baby");
        baby.layer = LayerMask.NameToLayer(layerName);
        baby.transform.parent = GameObjectStorages.runtime.FallingBubblesParent;
        baby.transform.position = position;
        baby.transform.localScale = new Vector3(Size, Size, 1f);
        UISprite sprite = baby.AddComponent<UISprite>();
        sprite.spriteName = "baby";
        sprite.depth = NGUIDepthConsts.FallingBubble;

        Vector3 from = baby.transform.localPosition;
        TweenPosition tween = TweenPosition.Begin(baby, FallTime, from - new Vector3(0f, GameScreenConsts.HeightScene, 0f));
        tween.method = UITweener.Method.EaseIn;
        Destroy(baby, FallTime);
    }
}
