/*
 * Shows a loading screen with one rotating tip per opening. After loading, it turns into a
 * pause-style panel with a resume button. Open picks the next tip from adviceQueue and stores its
 * position in PlayerPrefs, so tips keep cycling across sessions. ResumeEnable then either pauses
 * the game behind the resume button or, in the Menu and Preload levels, closes the window at once.
 * BackClose sets time back to normal speed and reopens the window that opened this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WindowLoading : MonoBehaviour, IWindow
{
    /// <summary>
    /// Each value cast to int indexes both adviceSprites and the second dimension of
    /// LanguageScript.adviceTexts, so the member order must match those arrays.
    /// </summary>
    public enum Advice
    {
        Achievements,
        Ads,
        Corns_store,
        Escape,
        Gold_acorn,
        Home_icon,
        Houses,
        Hungry,
        Hunt,
        Mroom_bad,
        Nest_sleep,
        Quest_hlp,
        Settings,
        Tree_climb,
        Wife,
        Wolf,
        Digg
    }

    IWindow callbackWindow;

    //UI variables
    [SerializeField] GameObject resumeButtonObj;
    [SerializeField] GameObject progressPanelObj;
    [SerializeField] Animation _animation;

    public Advice[] adviceQueue;
    [SerializeField] Sprite[] adviceSprites;
    [SerializeField] Image curAdviceImage;
    [SerializeField] Text curAdviceText;
    public int curAdvice = 0;

    [SerializeField] GameObject loadingScreen;

    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null)
        {
            callbackWindow = callback_window;
        }
        
        resumeButtonObj.SetActive(false);
        if (Managers.windowManager.levelName != string.Empty)
        {
            loadingScreen.SetActive(true);
            progressPanelObj.SetActive(true);
            _animation.Play();
            // A stored index that has run past the end of the queue wraps to 0. With three
            // entries, a stored 3 shows adviceQueue[0] and saves 1. With no saved key, the field
            // keeps its current value.
            if (PlayerPrefs.HasKey("curAdvice")) {
                curAdvice = PlayerPrefs.GetInt("curAdvice");
                if (curAdvice >= adviceQueue.Length) {
                    curAdvice = 0;
                }
            }
            curAdviceImage.sprite = adviceSprites[(int)adviceQueue[curAdvice]];
            curAdviceText.text = LanguageScript.adviceTexts[Managers.windowManager.windowSettings.curLanguage, (int)adviceQueue[curAdvice]];
            curAdvice++;
            PlayerPrefs.SetInt("curAdvice", curAdvice);
        }
        gameObject.SetActive(true);
    }

    public void BackClose()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        loadingScreen.SetActive(false);
        Time.timeScale = 1;
        if (callbackWindow != null)
        {
            callbackWindow.Open(this);
        }
        gameObject.SetActive(false);
        resumeButtonObj.SetActive(false);
    }

    public void ResumeEnable()
    {
        if (Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload")
        {
            resumeButtonObj.SetActive(true);
            progressPanelObj.SetActive(false);
            Time.timeScale = 0;
        }
        else
        {
            BackClose();
        }
    }
}
