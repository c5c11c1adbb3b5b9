/*
 * Shows and hides the pause menu. When it is enabled, the panel and then the home, retry and
 * resume buttons scale up after delays of 0.3, 0.6, 0.8 and 1 s. Game time is frozen only when the
 * last tween completes, so the menu's own animation can finish first. Resume restores time first
 * and hides the object after the shrink tweens end.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {

    public GameObject PauseMenu;

    public GameObject homeBtn;
    public GameObject retryBtn;
    public GameObject resumeBtn;

    
    
    void OnEnable () {

        // Each of the four elements grows to full scale, starting after its own delay.
        iTween.ScaleTo(PauseMenu,iTween.Hash("scale", new Vector3(1f, 1f, 1f),"delay",.3,"speed",3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(homeBtn, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", .6, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(retryBtn, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", .8, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(resumeBtn, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1, "speed", 3, "easetype", iTween.EaseType.easeOutElastic, "oncomplete","pauseGame", "oncompletetarget", gameObject));
        
    }


    /// <summary>
    /// This is called by name from the resume button's oncomplete, once every element has reached
    /// full size.
    /// </summary>
    void pauseGame()
    {
        Time.timeScale = 0;
    }
	
    public void Resume()
    {
        // Time has to be restored before the shrink tweens start, otherwise they would stay
        // frozen.
        Time.timeScale = 1;

		iTween.ScaleTo(PauseMenu,iTween.Hash("scale", new Vector3(0f, 0f, 0f),"delay",0.1,"speed",3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(homeBtn, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "delay", 0.1, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(retryBtn, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "delay", 0.1, "speed", 3, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(resumeBtn, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "delay", 0.1, "speed", 3, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "resumeGame", "oncompletetarget", gameObject));

    }


    void resumeGame()
    {
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
        IngameUiManager.btnclick = IngameUiManager.IngameState.ingameState;
        // Deactivating the object means OnEnable plays the opening animation again the next time
        // it is shown.
        gameObject.SetActive(false);
    }
    public void Retry()
    {
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);
        IngameUiManager.btnclick = IngameUiManager.IngameState.ingameState;
        // Time.timeScale is global, so it is reset before loading a scene or the loaded scene
        // would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Exit()
    {
        SoundManager.instance.PlayOneShot(SoundManager.Sounds.BUTTON);

        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
        
    }

   
}
