/*
 * Holds one leaderboard slot's picture sprite, score label and name label.
 */
using UnityEngine;

public class LeaderBoard_Avatar : MonoBehaviour {
	public UISprite picture;
	public UILabel score;
	public UILabel nameLabel;
}
