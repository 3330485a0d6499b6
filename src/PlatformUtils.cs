/*
 * Reports whether the game runs inside the Unity editor on Windows or macOS; any other platform
 * returns false.
 */
using UnityEngine;

/// <summary>
/// Класс для определения плаформы.
/// </summary>
public class PlatformUtils : MonoBehaviour
{
    public static bool runOnUnityEditor()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor) return true;
        return false;
    }
}
