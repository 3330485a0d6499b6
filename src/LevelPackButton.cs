/*
 * Shows one level pack on the map: init caches the pack index, its gained stars and the collider
 * and star counter that setActive later toggles, so init must run before setActive.
 */
using UnityEngine;

public class LevelPackButton : PopUpBaseButton
{
    public UILabel _labelStars;
    public UISprite _spriteButton;
    public FriendsAvatars _friendsAvatars;

    private int _indexLevelPack;
    private int _gainedStars;
    private BoxCollider _boxCollider;
    private GameObject _starsCounter;

    public int levelPack { get { return _indexLevelPack; } }
    

    public void init(int indexLevelPack)
    {
        _indexLevelPack = indexLevelPack;
        _gainedStars = Common.getGainedStars(indexLevelPack);

        _boxCollider = GetComponent<BoxCollider>();
        _starsCounter = _labelStars.transform.parent.gameObject;
    }

    public void setActive(bool active)
    {
        if (active)
        {
            // The label reads gained stars over the pack maximum of three stars per level.
            _labelStars.text = string.Format("{0}\\{1}", _gainedStars, 3 * OverallConsts.CountLevelsInPack);
            _spriteButton.spriteName = "open";
        }
        else
        {
            _spriteButton.spriteName = "lvl_locked";
        }

        // Hiding the counter and disabling the collider together leave a locked pack visible but
        // untappable.
        _starsCounter.SetActive(active);
        _boxCollider.enabled = active;
    }
}
