/*
 * Shows one level slot of a pack as opened or locked. init caches the level index, its gained
 * stars from runtime data and the collider, so it must run before setActive. An opened slot shows
 * its 1-based number, shows the stars plate only when at least one star is gained, and turns on
 * label and collider. A locked slot turns all three off, so it takes no taps.
 */
using UnityEngine;

public class LevelButton : PopUpBaseButton
{
  public UILabel _labelLevel;
  public UISprite _spriteButton;
  public LevelPackStarsPlate _starsPlate;
  public FriendsAvatarInLevelPack _friendsAvatars;
  private int _indexLevel;
  private int _gainedStars;
  private BoxCollider _boxCollider;

  public int level
  {
    get { return _indexLevel; }
  }

  public void init(int indexLevel)
  {
    _indexLevel = indexLevel;
    _gainedStars = GlobalDataKeeper.runtime.levels[_indexLevel].gainedStars;
    _boxCollider = GetComponent<BoxCollider>();
  }

  public void setActive(bool active)
  {
    if (active)
    {
      // Level indices are 0-based, so index 0 is labelled "1".
      _labelLevel.text = (_indexLevel + 1).ToString();
      _starsPlate.init(_gainedStars);
      _starsPlate.gameObject.SetActive(_gainedStars != 0);
      _spriteButton.spriteName = "lvl_complete";
    }
    else
    {
      _starsPlate.gameObject.SetActive(false);
      _spriteButton.spriteName = "lvl_locked";
    }

    _spriteButton.MakePixelPerfect();
    _labelLevel.enabled = active;
    _boxCollider.enabled = active;
  }
}
