/*
 * On start, asynchronously loads the scene named by levelToload, or the MainWindow scene when
 * levelToload is left empty.
 */
using UnityEngine;

public class AnimatedPreloader : MonoBehaviour {
	public static string levelToload = string.Empty;

	void Start () 
	{
		if(levelToload == string.Empty)
		{
			Application.LoadLevelAsync("MainWindow");
		}
		else
		{		
			Application.LoadLevelAsync(levelToload);
		}
	}
}
