/*
 * Finds every LevelPackButton under this object, inactive ones included, sorts them by GameObject
 * name and uses each position in that order as the pack index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelPacksController : MonoBehaviour
{
    private List<LevelPackButton> _levelPacks;


    public void init(int indexCurrentLevelPack)
    {
        _levelPacks = GetComponentsInChildren<LevelPackButton>(true).OrderBy(x => x.gameObject.name).ToList();

        for (int i = 0; i < _levelPacks.Count; i++)
        {
            _levelPacks[i].init(i);
            // Packs up to and including the current one are unlocked, and later ones are locked.
            _levelPacks[i].setActive(i <= indexCurrentLevelPack);
        }
    }

    public List<LevelPackButton> getLevelPacks() { return _levelPacks; }
    /// <summary>
    /// Transforms come back in the same sorted order, so index i still names pack i.
    /// </summary>
    public Transform[] getTransforms() 
    {
        Transform[] transforms = new Transform[_levelPacks.Count];

        for (int i = 0; i < _levelPacks.Count; i++)
        {
            transforms[i] = _levelPacks[i].transform;
        }

        return transforms;
    }
}
