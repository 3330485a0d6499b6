/*
 * On Awake, destroys the whole GameObject when AmazonChecker.isAmazon() is true, otherwise only
 * this component.
 */
using UnityEngine;

public class disablerNoAmazon : MonoBehaviour {

    private void Awake() {
        if (AmazonChecker.isAmazon()) {
            GameObject.Destroy(this.gameObject);
        }
        else {
            GameObject.Destroy(this);
        }
    }
}
