/*
 * Component with an empty Start; attaching it adds no behaviour.
 */
using UnityEngine;

public class disableForAdModule : MonoBehaviour {

	void Start () {
	}
}
