using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Loads scenes asynchronously while driving a fill image and a percentage text.
/// </summary>
public class LoadingScript : MonoBehaviour
{
    private AsyncOperation ao;
    private AsyncOperation ao2;

    public GameObject loadingScreenBG;
    public Slider progBar;
    public Text loadingText;
    public Image loadingImage;
	public Text textIndicator;
	public GameObject LoadingDoneGameObject;

    // Use this for initialization
    void Start()
    {
        loadingImage.gameObject.SetActive(false);
        loadingImage.fillAmount = 0f;
		textIndicator.text = string.Empty;
    }

	/// <summary>
	/// STARTS THE LEVEL LOADING
	/// </summary>
	IEnumerator LoadLevelWithRealProgress(int _level)
	{ 
		// Waits one second before loading so the loading screen shows first.
		yield return new WaitForSeconds (1f);

        ao = SceneManager.LoadSceneAsync(_level);
		// While activation is held back, progress stops at 0.9, which is why the 0.9 check detects
		// a finished load.
		ao.allowSceneActivation = false;

		while (!ao.isDone) 
		{ 
			//Output the current progress
			loadingImage.fillAmount = ao.progress;

			loadingText.text = "Loading  " + (int)(ao.progress * 100) + "%";

			// Check if the load has finished
			if (ao.progress == 0.9f) 
			{
				//Change the Text to show the Scene is ready i.e TAP
				loadingImage.fillAmount = 1f;
				loadingText.text = "Loading Done ";

				//  To turn off allow scene activation, change this bool to false to revert
				//   SO THAT U CAN SAVE DATA AND STUFF
				ao.allowSceneActivation = true;
			}

			Debug.Log (ao.progress);

			yield return null;
        }
    }

    IEnumerator LoadLevelWithRealProgress(int _level1, int _level2)
    {
        yield return new WaitForSeconds(1f);

        ao = SceneManager.LoadSceneAsync(_level1);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            //Output the current progress
            loadingImage.fillAmount = ao.progress/2;

            // The first scene fills the first half: progress 0.9 shows 45% and a fill of 0.45.
            loadingText.text = "Loading  " + (int)(ao.progress * 50) +  "%";

			if (ao.progress == 0.9f)
			{
				loadingImage.fillAmount =  0.5f;
				ao.allowSceneActivation = true;
			}

			Debug.Log (ao.progress);

			yield return null;

        }

        //   if loading done

        ao2 = SceneManager.LoadSceneAsync(_level2,LoadSceneMode.Additive);
        while (!ao2.isDone)
        {
            // The second scene fills the second half: progress 0.5 gives a fill of 0.75 and 75%.
            loadingImage.fillAmount =  0.5f + ao2.progress/2;

            loadingText.text = "Loading  " + ((int)(ao2.progress * 50) + 50) + "%";

            if (ao2.progress == 0.9f) {
                loadingImage.fillAmount = 1;
            }
			Debug.Log (ao2.progress);

			yield return null;
		}
		// Shown once the additive scene has finished loading.
		LoadingDoneGameObject.SetActive (true);
    }


    /// <summary>
    /// When CLicked, START LOADING IN THE SCENE
    /// </summary>

    public void StartGame()
    {
        loadingScreenBG.SetActive(true);
        progBar.gameObject.SetActive(true);
		loadingText.gameObject.SetActive (true);
		loadingImage.gameObject.SetActive (true);

        // Loads build index 2, then loads 3 additively on top of it.
        StartCoroutine(LoadLevelWithRealProgress(2,3));
    }

    public void PlayLevel()
    {
        // Valid only after StartGame has begun the second load; before that ao2 is null.
        ao2.allowSceneActivation = true;
    }

}
