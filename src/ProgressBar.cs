/*
 * Fills a progress image for the level, hidden from level index 4 on, and lets other code end the
 * level as a win through the GameManager on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {

    public Image progress_bar;
    public GameObject progress_bar_parent;

    float progress;

    GameManager manager;
 
	// Use this for initialization
	void Start () 
    {
        manager = GetComponent<GameManager>();

        if(DataStorage.current_level > 3)
        {
            progress_bar_parent.SetActive(false);
        }
	}
	
	

    public void UpdateProgress(float value)
    {
        progress_bar.fillAmount = value;
    }

    public void LevelComplete()
    {
        manager.ActivePanel(5);
    }
}
