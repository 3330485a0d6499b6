/*
 * Scales uniformly by the larger screen ratio: a 1536 by 1024 screen gives 2.
 */
using UnityEngine;

public class ScaleSplash : MonoBehaviour {
    void Awake() {
        float scaleWidth = Screen.width / 768.0f;
        float scaleHeight = Screen.height / 1024.0f;
        transform.localScale = Vector3.one * Mathf.Max(scaleWidth, scaleHeight);
    }
}
