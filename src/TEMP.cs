/*
 * Puts a text label at each child's viewport position, named after that child. It then sets
 * enabled on every GUIText in the scene to showtext, which starts false, so all the labels are
 * hidden.
 */
using UnityEngine;
using System.Linq;

public class TEMP : MonoBehaviour {
    public GameObject textPrefab;
	// Use this for initialization
	void Start () {
        foreach (Transform p in transform)
        {
            GameObject go = Instantiate(textPrefab)as GameObject;
            go.transform.position = Camera.main.WorldToViewportPoint(p.position);
            go.guiText.text = p.gameObject.name;
        }

        FindObjectsOfType(typeof(GUIText)).ToList()
            .ForEach(a => (a as GUIText).enabled = showtext);
	}
	
	// Update is called once per frame
	static bool showtext = false;
	void Update () {
	}
}
