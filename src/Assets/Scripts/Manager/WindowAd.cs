using UnityEngine;
using UnityEngine.UI;

// The ad break after sleep or death: AdScript counts it down into adTime and ends it with DestroyCurAd.
public class WindowAd : MonoBehaviour, IWindow
{
    IWindow callbackWindow;

    //UI variables
    public Text adTime;
    public GameObject rewardedAdsPanelObj;

    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null)
        {
            callbackWindow = callback_window;
        }

        gameObject.SetActive(true);
        UpdateState();
    }

    public void UpdateState()
    {
        //Rewarded ads offer
        Managers.playerManager.adScript.CheckRewardedState();
        if (rewardedAdsPanelObj != null)
        {
            rewardedAdsPanelObj.SetActive(Managers.playerManager.adScript.rewardedEnable);
        }
    }

    /// <summary>
    /// Clearing adPause ends the ad wait in WindowGame. The window closes only if still shown, so a
    /// second call just resets the flags.
    /// </summary>
    public void DestroyCurAd()
    {
        Managers.playerManager.adScript.adPause = false;
        Managers.playerManager.sleeping = false;

        if (gameObject.activeSelf)
        {
            BackClose();
        }
    }

    public void BackClose()
    {
        if (callbackWindow != null)
        {
            // Opened without an argument so the returning window keeps its own callback.
            callbackWindow.Open();
        }

        gameObject.SetActive(false);
    }
}
