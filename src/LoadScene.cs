/*
 * Once Load is called, lerps a whiteout image toward a goal colour, then loads the named scene
 * when alpha passes 0.98.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour
{
    [SerializeField] Image whiteout;
    [SerializeField] Color goalColor;
    [SerializeField] string levelToLoad = "Level";
    [SerializeField] float fadeSpeed = 5;
    bool loading;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update() 
    {
        if (loading)
        {
            // Each frame covers a share of the remaining gap, so alpha crosses 0.98 only if the
            // goal's alpha is above that.
            whiteout.color = Color.Lerp(whiteout.color, goalColor, Time.deltaTime * fadeSpeed);
            if (whiteout.color.a > 0.98f)
            {
                Debug.Log("Got here.");
                SceneManager.LoadScene(levelToLoad);
            }
        }
        
    }

    public void Load ()
    {
        loading = true;
    }
}
