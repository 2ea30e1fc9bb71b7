/*
 * Holds the player's graphics, language, view-distance, UI-scale and sound choices and applies
 * each one to the engine and the UI. Each setting has a handler that stores the new value from its
 * button or slider, and an apply method that pushes the stored value to both its control and the
 * engine. LoadSettings uses the apply methods to reapply the stored language, graphics, view
 * distance and sound without any input. Language changes broadcast GameEvent.LANGUAGE_CHANGE and
 * rewrite every registered window text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowSettings : MonoBehaviour, IWindow
{
    IWindow callbackWindow;

    //UI variables
    [HideInInspector]
    public int curGraphic = 0;
    [SerializeField] Button[] graphicButtons;

    [HideInInspector]
    public int curLanguage = 0;
    [SerializeField] Button[] languageButtons;

    [SerializeField] Slider viewDistanceSlider;
    [HideInInspector]
    public float curVeiwDistance = 0.5f; //Default view distance value, change it on the settings script

    [SerializeField] Slider uiScaleSlider;
    [HideInInspector]
    public float curUIScale = 0.5f; //Default UI scale value, change it on the settings script
    public Vector2 minResolution;
    public Vector2 maxResolution;
    public CanvasScaler canvasScaler;

    [SerializeField] Slider soundSlider;
    public float curSound = 1; //Default sound status, change it on the settings script


    Color pressedColor = new Color(0.968f, 0.593f, 0.257f);


    /// <summary>
    /// Requires Managers.windowManager and its canvas to exist already when this Awake runs.
    /// </summary>
    void Awake()
    {
        canvasScaler = Managers.windowManager.canvas.gameObject.GetComponent<CanvasScaler>();

        //Hide language panel
        var languagePanel = transform.Find("LanguagePanel");
        if (languagePanel != null)
        {
            languagePanel.gameObject.SetActive(false);
        }
    }

    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null)
        {
            callbackWindow = callback_window;
        }

        gameObject.SetActive(true);
    }

    public void BackClose()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        if (callbackWindow != null)
        {
            callbackWindow.Open();
        }
        gameObject.SetActive(false);
    }

    public void ChangeGraphicButton(int quality)
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        curGraphic = quality;
        ChangeGraphic();
    }

    /// <summary>
    /// The button index doubles as the texture limit: index 0 keeps full-size textures, 1 halves
    /// them and 2 quarters them. The matching button is tinted pressedColor and the others white.
    /// </summary>
    public void ChangeGraphic()
    {
        for (int i = 0; i < graphicButtons.Length; i++)
        {
            if (i != curGraphic)
            {
                graphicButtons[i].image.color = Color.white;
            }
            else
            {
                graphicButtons[i].image.color = pressedColor;
            }
        }
        QualitySettings.masterTextureLimit = curGraphic;
    }

    public void ChangeLanguageButton(int language)
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        curLanguage = language;
        // The event is broadcast before this window's own texts are refreshed.
        Messenger.Broadcast(GameEvent.LANGUAGE_CHANGE);
        ChangeLanguage();
    }

    public void ChangeLanguage()
    {
        for (int i = 0; i < languageButtons.Length; i++)
        {
            if (i != curLanguage)
            {
                languageButtons[i].image.color = Color.white;
            }
            else
            {
                languageButtons[i].image.color = pressedColor;
            }
        }

        // windowsText[i] takes column i of windowTexts for the current language, so the
        // windowsText array must be ordered like the table.
        for (int i = 0; i < Managers.windowManager.windowsText.Length; i++)
        {
            Managers.windowManager.windowsText[i].text = LanguageScript.windowTexts[curLanguage, i];
        }
    }

    /// <summary>
    /// Sets language index 1 without applying it. ChangeLanguage must run afterwards for the texts
    /// to update.
    /// </summary>
    public void DetectLanguage()
    {
        //default
        curLanguage = 1;
    }

    public void ChangeViewDistanceButton()
    {
        curVeiwDistance = viewDistanceSlider.value;
        ChangeViewDistance();
    }

    /// <summary>
    /// Above 0.3, fog starts at 40 and ends at value × 230, so 0.5 gives 40 to 115. At 0.3 or
    /// below, fog starts at the camera and ends 10 units further, so 0.2 gives 0 to 56. The same
    /// value also becomes the LOD bias.
    /// </summary>
    public void ChangeViewDistance()
    {

        // Writing the slider keeps it in sync when the value comes from LoadSettings rather than
        // from the slider.
        viewDistanceSlider.value = curVeiwDistance;
        QualitySettings.lodBias = curVeiwDistance;

        if (curVeiwDistance > 0.3f)
        {
            RenderSettings.fogStartDistance = 40;
            RenderSettings.fogEndDistance = curVeiwDistance * 230;
        }
        else
        {
            RenderSettings.fogStartDistance = 0;
            RenderSettings.fogEndDistance = (curVeiwDistance * 230) + 10;
        }   
    }

    public void ChangeUIScaleButton()
    {
        curUIScale = uiScaleSlider.value;
        ChangeUIScale();
    }


    /// <summary>
    /// The reference resolution is interpolated between minResolution and maxResolution by the
    /// clamped value. With 800×600 and 1600×1200, a value of 0.5 gives 1200×900.
    /// Managers.helpVector2 is used as the temporary for the result.
    /// </summary>
    public void ChangeUIScale()
    {
        uiScaleSlider.value = curUIScale;
        Managers.helpVector2.x = Mathf.Lerp(minResolution.x, maxResolution.x, curUIScale);
        Managers.helpVector2.y = Mathf.Lerp(minResolution.y, maxResolution.y, curUIScale);
        canvasScaler.referenceResolution = Managers.helpVector2;
    }

    IEnumerator WaitCanvasScaler(Vector2 resolution)
    {
        while (canvasScaler == null)
        {
            yield return null;
        }

        canvasScaler.referenceResolution = resolution;
    }

    public void LoadSettings()
    {
        ChangeLanguage();
        ChangeGraphic();
        ChangeViewDistance();
        ChangeSoundStatus();
    }

    public void ChangeSoundStatusButton()
    {
        curSound = soundSlider.value;
        ChangeSoundStatus();
    }

    /// <summary>
    /// AudioListener.volume scales all audio, so 0 mutes it and 1 is full volume.
    /// </summary>
    public void ChangeSoundStatus()
    {
        soundSlider.value = curSound;
        AudioListener.volume = curSound;
    }

    public void OnEvent1(object val1, object val2, object val3)
    {

    }

    void OnDestroy()
    {

    }

    void OnFin()
    {
        curLanguage = 1;
        Messenger.Broadcast(GameEvent.LANGUAGE_CHANGE);
        ChangeLanguage();
    }
}
