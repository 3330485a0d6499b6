using System.IO;
using UnityEngine;

/// <summary>
/// Level helpers: the level files, stars for a score, and which island (level pack, from 1) a
/// level is on.
/// </summary>
public static class Common
{
    /// <summary>
    /// Levels numbered from 1 without a gap, counting downloaded files (LevelsXml) and the ones
    /// shipped with the game.
    /// </summary>
    public static int getXMLLevelsCount()
    {
        int count = 0;
        while (readLevelFile(count + 1) != null)
        {
            count++;
        }
        return count;
    }

    public static LevelStaticInfo getLevelInfoFromXML(int levelNum)
    {
        return LevelXmlParser.parse(readLevelFile(levelNum));
    }

    /// <summary> A level downloaded into LevelsXml wins over the shipped one. </summary>
    private static string readLevelFile(int levelNum)
    {
        string fileName = "Level_" + levelNum;
        string downloaded = Application.persistentDataPath + "/LevelsXml/" + fileName + ".xml";
        if (File.Exists(downloaded))
        {
            return File.ReadAllText(downloaded);
        }
        TextAsset shipped = Resources.Load<TextAsset>("Levels/" + fileName);
        return shipped != null ? shipped.text : null;
    }

    /// <summary> Stars that the score reaches, 0 to 3. </summary>
    public static int getGainedStars(LevelInfo level, int score)
    {
        int stars = 0;
        foreach (StarInfo star in level.staticInfo.stars)
        {
            if (score >= star.nedeedPoints)
            {
                stars++;
            }
        }
        return stars;
    }

    /// <summary> Stars gained on all levels of a pack (index from 0). </summary>
    public static int getGainedStars(int indexLevelPack)
    {
        int stars = 0;
        for (int i = 0; i < OverallConsts.CountLevelsInPack; i++)
        {
            stars += GlobalDataKeeper.runtime.levels[indexLevelPack * OverallConsts.CountLevelsInPack + i].gainedStars;
        }
        return stars;
    }

    public static int levelToIsland(int level)
    {
        return (level - 1) / OverallConsts.CountLevelsInPack + 1;
    }

    /// <summary> The first level of an island. </summary>
    public static int islandToLevel(int island)
    {
        return (island - 1) * OverallConsts.CountLevelsInPack + 1;
    }
}
