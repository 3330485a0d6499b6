using UnityEngine;

/// <summary>
/// Holds the world rotation captured at Awake against parent rotation.
/// </summary>
public class SaveRotation : MonoBehaviour {

    public UnityEngine.Quaternion targetRotation;

    void Awake() { 
        targetRotation = transform.rotation;
    }

	// Update is called once per frame
	void Update () {
        transform.rotation = targetRotation;
	}
}
