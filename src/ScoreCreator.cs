using UnityEngine;

/// <summary>
/// Shows floating score labels, taken from a ScorePool on the same object. Made on first use,
/// like ParticleCreator.
/// </summary>
public class ScoreCreator : MonoBehaviour
{
    private static ScoreCreator _runtime;
    private ScorePool _pool;

    public static ScoreCreator runtime
    {
        get
        {
            if (_runtime == null)
            {
                GameObject go = new GameObject("ScoreCreator");
                _runtime = go.AddComponent<ScoreCreator>();
                _runtime._pool = go.AddComponent<ScorePool>();
            }
            return _runtime;
        }
    }

    public void createSimpleScore(int score, int layer, Transform parent, Vector3 localPosition)
    {
        GameObject label = _pool.Pop();
        label.layer = layer;
        label.transform.parent = parent;
        // Drawn in front of the bubbles.
        label.transform.localPosition = new Vector3(localPosition.x, localPosition.y, localPosition.z - 10f);
        label.GetComponent<ScorePopupLabel>().init(score.ToString(), _pool);
    }
}
