/*
 * Pauses the game and shows help for the current quest. The quest's helpImageId selects the
 * localized description and one sprite from each of two arrays, so all three must have an entry
 * for every id in use. BackClose resumes time and reopens the caller, passing this window as its
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowQuestHelp : MonoBehaviour, IWindow
{
    IWindow callbackWindow;

    //UI variables
    [SerializeField] Image helpImage1;
    [SerializeField] Image helpImage2;

    public Text questHelpDescription;

    [SerializeField] Sprite[] questHelpSprites1;
    [SerializeField] Sprite[] questHelpSprites2;


    public void Open(IWindow callback_window = null)
    {
        Time.timeScale = 0;

        int imageId = Managers.questManager.questSpawner.curQuest.helpImageId;
         
        questHelpDescription.text = LanguageScript.questDescriptions[Managers.windowManager.windowSettings.curLanguage, imageId];

        helpImage1.sprite = questHelpSprites1[imageId];
        helpImage2.sprite = questHelpSprites2[imageId];

        if (callback_window != null)
        {
            callbackWindow = callback_window;
        }

        gameObject.SetActive(true);
    }

    public void BackClose()
    {
        Time.timeScale = 1;

        if (callbackWindow != null)
        {
            callbackWindow.Open(this);
        }
        gameObject.SetActive(false);
    }
}
