using System;
using UnityEngine;

/// <summary>
/// A Facebook player: id, name, the index of the last level they scored on, and the avatar. Saved
/// with BinaryFormatter; the avatar is saved beside it as a PNG, so it is not serialized.
/// </summary>
[Serializable]
public class UserInformation
{
    public string id;
    public string name;
    public int currentLevel;
    [NonSerialized]
    public Texture2D avatar;

    public UserInformation()
    {
    }

    public UserInformation(UserInformation other)
    {
        id = other.id;
        name = other.name;
        currentLevel = other.currentLevel;
        avatar = other.avatar;
    }
}
