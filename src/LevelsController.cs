/*
 * Collects the pack's LevelButtons sorted by object name and gives each level index pack *
 * CountLevelsInPack + i. With 15 per pack, pack 2 starts at 30. Buttons at or below the last
 * opened level are unlocked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelsController : MonoBehaviour
{
  private List<LevelButton> _levels;

  public void init(int indexCurrentLevelPack, int indexLastOpenedLevel)
  {
    _levels = GetComponentsInChildren<LevelButton>(true).OrderBy(x => x.gameObject.name).ToList();

    for (int i = 0; i < _levels.Count; i++)
    {
      int indexLevel = indexCurrentLevelPack * OverallConsts.CountLevelsInPack + i;
      _levels[i].init(indexLevel);
      _levels[i].setActive(indexLevel <= indexLastOpenedLevel);
    }
  }

  public List<LevelButton> getLevelButtons()
  {
    return _levels;
  }
}
