/*
 * On start, passes the zero-based selected level to any attached header and scales the label
 * inversely to the aspect ratio.
 */
using UnityEngine;

public class levelLabel : MonoBehaviour {

	private LevelShopHeaderController _header;

	private void Start () {
		_header = gameObject.GetComponent<LevelShopHeaderController> ();
		if (_header != null) {
			_header.init (GlobalDataKeeper.runtime.selectedLevel.num - 1);
		}
		// A ratio of 2 gives 1/1.5, about 0.67; z is left unscaled.
		float scale = 1.0f / (CheckerAspectRatio.getAspectRation () * 0.75f);
		transform.localScale = new Vector3 (transform.localScale.x * scale, transform.localScale.y * scale, transform.localScale.z);
	}
}
