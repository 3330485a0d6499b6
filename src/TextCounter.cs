/*
 * Counts a label up from 0 to count over about 30 frames.
 */
using UnityEngine;

// счетчик бабла для меню Win
public class TextCounter : MonoBehaviour {
	public int count;
	UILabel label;
	float shownCount;
	float deltaCount;
	public float timeDelay = 0.05f;

	// Use this for initialization
	void Start () {
		label = transform.GetComponent<UILabel>();
       Restart();
	}
	
    public void Restart() {
		// Integer division: a count of 45 gives 1 per frame (45 frames), and a count of 10 gives
		// 0, which is raised to 1.
		deltaCount = count / 30;
		if(deltaCount==0 && count!=0)
			deltaCount = 1;
		
		shownCount = 0;
    }

	void Update () {
        if ((count != 0) && (shownCount != count))
        {
            shownCount += deltaCount;
            if (shownCount > count)
                shownCount = count;
            label.text = "" + (int)(shownCount);
        }

	}

}
