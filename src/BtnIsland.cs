/*
 * Holds the labels and avatars of an island button; hides the letter label on wake.
 */
using UnityEngine;

public class BtnIsland : MonoBehaviour
{
    public UILabel lbl_starsCount;
	public UILabel lbl_LatinLetter;
	public FriendsAvatars friendsAvatars;
   
    void Awake()
    {
		lbl_LatinLetter.enabled = false;
    }
}
