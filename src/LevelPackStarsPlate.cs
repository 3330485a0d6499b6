/*
 * Activates the first countStars sprites; 2 of 3 shows two active stars.
 */
using UnityEngine;

public class LevelPackStarsPlate : MonoBehaviour
{
  public UISprite[] _stars;

  public void init(int countStars)
  {
    for (int i = 0; i < _stars.Length; i++)
    {
      _stars[i].spriteName = "Level-stars-" + ((i < countStars) ? "active" : "notactive");
    }
  }
}
