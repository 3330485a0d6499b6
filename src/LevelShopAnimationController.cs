/*
 * Plays a flying energy icon. play spawns the prefab under this transform and runs a scale tween
 * and an iTween path in parallel for 1.5 s before destroying it. The path runs from the start
 * sprite, shifted 27 units left, to the end sprite. The scale tween ends at the end sprite's local
 * scale.
 */
using System.Collections;
using UnityEngine;

public class LevelShopAnimationController : MonoBehaviour
{
  public GameObject _prefabEnergy;
  public Transform _spriteEnergyStart;
  public Transform _spriteEnergyEnd;
  private float _shiftEnd = 0.0f;
  private float _shiftStart = -27.0f;
  private float _duration = 1.5f;

  public IEnumerator play()
  {
    GameObject go = Instantiate(_prefabEnergy) as GameObject;
    Transform tr = go.transform;
    Vector3 scale = tr.localScale;

    // Assigning parent keeps the world scale by changing localScale, so the prefab's own local
    // scale is put back.
    tr.parent = transform;
    tr.localScale = scale;

    addScaleTween(go);
    addPositionTween(go);

    yield return new WaitForSeconds(_duration);
    Destroy(go);
  }

  private void addScaleTween(GameObject go)
  {
    TweenScale ts = go.AddComponent<TweenScale>();
    ts.from = go.transform.localScale;
    ts.to = _spriteEnergyEnd.transform.localScale;
    ts.duration = _duration;
    ts.Reset();
    ts.Play(true);
  }

  private void addPositionTween(GameObject go)
  {
    Transform tr = go.transform;
    // Setting the world position and then reading localPosition converts each sprite's position
    // into this object's local space; z is then flattened to 0.
    tr.position = _spriteEnergyEnd.position;
    Vector3 end = tr.localPosition + new Vector3(_shiftEnd, 0.0f, 0.0f);
    end = new Vector3(end.x, end.y, 0.0f);
    tr.position = _spriteEnergyStart.position;
    Vector3 start = tr.localPosition + new Vector3(_shiftStart, 0.0f, 0.0f);
    start = new Vector3(start.x, start.y, 0.0f);
    Vector3 delta = start - end;
    float dx = delta.x;
    float dy = delta.y;

    // Control points are offsets from start scaled by fractions of the start-to-end delta, which
    // bend the path; the path still begins at start and ends at end.
    Vector3[] pointsStart = { start,
                              start - new Vector3(dx * 3.000f / 1.3f, dy * 0.543f, 0.0f),
                              start - new Vector3(dx * 3.570f / 1.3f, dy * 0.723f, 0.0f),
                              start - new Vector3(dx * 3.000f / 1.3f, dy * 0.924f, 0.0f),
                              start - new Vector3(dx * 1.928f / 1.3f, dy * 0.978f, 0.0f),
                              end };

    Vector3[] points = new Vector3[pointsStart.Length + 1];
    for (int i = 0; i < 1; i++) points[i] = pointsStart[i];
    // Resamples the curve at constant speed at i / 6 for i = 1..5, then appends end, giving 7
    // points.
    for (int i = 1; i < pointsStart.Length; i++)
    {
      points[i] = Spline.InterpConstantSpeed(pointsStart, i / (float)pointsStart.Length, EasingType.Linear);
    }
    points[pointsStart.Length] = pointsStart[pointsStart.Length - 1];

    tr.localPosition = start;
    iTween.MoveTo(go, iTween.Hash("path", points, "movetopath", false, "islocal", true, "easetype", iTween.EaseType.easeOutSine, "time", _duration));
  }
}
