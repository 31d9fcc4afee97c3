/*
 * Starts loading the next scene in build order asynchronously as soon as this one starts.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour 
{
	IEnumerator Start () 
	{
        AsyncOperation async = Application.LoadLevelAsync(Application.loadedLevel + 1);
		yield return async;
	}
}
