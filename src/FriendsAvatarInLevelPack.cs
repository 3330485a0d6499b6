/*
 * Shows up to three friend avatars on a level pack, in child slots "1", "2" and "3", each with an
 * "avatar" texture. init finds the slots once and hides them. add, locateAvatars and deleteAll
 * each call init first, so they work even before Start. add fills the first hidden slot, then lays
 * out every shown slot for the new count, and a fourth add changes nothing. deleteAll hides all
 * slots, so filling restarts at slot 1.
 */
using UnityEngine;

public class FriendsAvatarInLevelPack : MonoBehaviour
{
	private GameObject _ojAvatar1;
	private UITexture _avatar1;

	private GameObject _ojAvatar2;
	private UITexture _avatar2;

	private GameObject _ojAvatar3;
	private UITexture _avatar3;

	/// <summary>
	/// Makes init run its lookups and hiding only once; later calls return at once.
	/// </summary>
	private bool _alredyInit;

	void Start ()
	{
		init();
	}

	private void init()
	{
		if (_alredyInit)
			return;

		_alredyInit = true;

		_ojAvatar1 = transform.FindChild("1").gameObject;
		_ojAvatar2 = transform.FindChild("2").gameObject;
		_ojAvatar3 = transform.FindChild("3").gameObject;
	
		_avatar1 = _ojAvatar1.transform.FindChild("avatar").GetComponent<UITexture>();
		_avatar2 = _ojAvatar2.transform.FindChild("avatar").GetComponent<UITexture>();
		_avatar3 = _ojAvatar3.transform.FindChild("avatar").GetComponent<UITexture>();

		// отключаем иконки
		_ojAvatar1.SetActive(false);
		_ojAvatar2.SetActive(false);
		_ojAvatar3.SetActive(false);
	}

	public void add(Texture texture)
	{
		init();

		if (!_ojAvatar1.activeSelf)
		{
			//включаем и выставляем текстуру
			_ojAvatar1.SetActive(true);
			_avatar1.mainTexture = texture;
			locateAvatars(1);
		}
		else if (!_ojAvatar2.activeSelf) 
		{
			_ojAvatar2.SetActive(true);
			_avatar2.mainTexture = texture;
			locateAvatars(2);
		}
		else if (!_ojAvatar3.activeSelf) 
		{
			_ojAvatar3.SetActive(true);
			_avatar3.mainTexture = texture;
			locateAvatars(3);
		}
	}

	/// <summary>
	/// count is the number of shown slots: one sits centred at the top, two side by side, three in
	/// an arc with the middle one highest. Any other value moves nothing.
	/// </summary>
	private void locateAvatars(int count)
	{
		init();

		if (count == 1)
		{
			_ojAvatar1.transform.localPosition = new Vector3(0, 72, -1);
		}
		else if (count == 2)
		{
			_ojAvatar1.transform.localPosition = new Vector3(-42, 64, -1);
			_ojAvatar2.transform.localPosition = new Vector3(42, 64, -1);
		}
		else if (count == 3)
                {
                _ojAvatar1.transform.localPosition = new Vector3(-72, 45, -1);
                _ojAvatar2.transform.localPosition = new Vector3(0, 72, -1);
                _ojAvatar3.transform.localPosition = new Vector3(72, 45, -1);
            }
	}
	
	public void deleteAll()
	{
		init();

		_ojAvatar1.SetActive(false);
		_ojAvatar2.SetActive(false);
		_ojAvatar3.SetActive(false);
	}
}
