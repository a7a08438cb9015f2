/*
 * Keeps static win and lose flags that other scripts set. When either is raised it reloads scene
 * 0, and Escape quits the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private void OnLevelWasLoaded()
    {
        win = false;
        lose = false;
    }

    // Update is called once per frame
    private void Update() 
    {
		if (lose || win) SceneManager.LoadScene(0);
        
        if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
	}

    public static bool lose;
    public static bool win;
}
