/*
 * Runs the quest of finding a house. While it is active, on-screen markers point toward the houses
 * the player is facing, and entering a house completes it. Init shows "0/1" and starts the Home
 * coroutine, which waits for the game window, finds the HomeImages panel and then updates one
 * marker per house slot every frame. IsSatisfies offers the quest only while the player has no
 * house. Completion and Cancel both hide the markers; completion also stops the coroutine before
 * reporting to the quest spawner.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FindHome : MonoBehaviour, IQuest
{
    #region Properties

    public bool completed
    {
        get;
        private set;
    }

    public int helpImageId
    {
        get;
        private set;
    }

    public int curQuestProgress
    {
        get;
        set;
    }

    public int neededQuestProgress
    {
        get;
        set;
    }

    #endregion

    #region Fields

    /// <summary>
    /// Marker images under the HomeImages panel, indexed in step with
    /// Managers.playerManager.houses.
    /// </summary>
    private Image[] homeImages;
    /// <summary>
    /// Assigned by Home once the game window is active, and null before that.
    /// </summary>
    private GameObject homeImagesPanel;

    #endregion

    #region Public Methods

    public void Init()
    {
        helpImageId = 0;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
        StartCoroutine(Home());
    }

    public bool IsSatisfies()
    {
        if (Managers.playerManager.house == null)
        {
            // Available only while the player owns no house.
            return true;
        }
        return false;
    }

    public void EventAction(QuestEvent e, int value1, int value2)
    {
        switch (e)
        {
            case (QuestEvent.HOUSE_ENTER):
                {
                    curQuestProgress = neededQuestProgress;
                    Managers.windowManager.windowGame.questProgress.text = string.Empty;
                    Managers.playerManager.ExpGain(60);
                    completed = true;
                    // The panel stays active, but every marker is disabled so no arrow is left on
                    // screen.
                    if (homeImagesPanel != null)
                    {
                        homeImagesPanel.SetActive(true);
                        for (int i = 0; i < homeImages.Length; i++)
                        {
                            homeImages[i].enabled = false;
                        }
                    }
                    // Stops Home so it cannot re-enable the markers on a later frame.
                    StopAllCoroutines();
                    Managers.questManager.questSpawner.QuestCompleted(60, true);
                    break;
                }
        }
    }

    public void Cancel()
    {
        // Null while the game window has not yet been active (Home has not found the panel).
        if (homeImagesPanel != null)
        {
            homeImagesPanel.SetActive(true);
            for (int i = 0; i < homeImages.Length; i++)
            {
                homeImages[i].enabled = false;
            }
        }
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(this.gameObject);
    }

    #endregion

    IEnumerator Home()
    {
        while (true)
        {
            // Polls each frame until the game window is active. Only then is the panel looked up,
            // since GameObject.Find skips inactive objects.
            if (Managers.windowManager.windowGame.gameObject.activeSelf)
            {
                homeImagesPanel = GameObject.Find("HomeImages");
                homeImages = homeImagesPanel.GetComponentsInChildren<Image>();
                for (int i = 0; i < homeImages.Length; i++)
                {
                    homeImages[i].enabled = true;
                }
                homeImagesPanel.SetActive(true);
                // This inner loop never exits, so after setup the coroutine runs until
                // StopAllCoroutines or until the object is destroyed.
                while (true)
                {
                    // Markers update only while the window object is active and the player is
                    // outside. Otherwise they keep their last state.
                    if (Managers.windowManager.windowGameObject.gameObject.activeSelf && Managers.playerManager.insideHouse == false)
                    {
                        // homeImages[i] is paired with houses[i], so the panel must hold at least
                        // as many images as there are house slots.
                        for (int i = 0; i < Managers.playerManager.houses.Length; i++)
                        {
                            House h = Managers.playerManager.houses[i];
                            // An angle under 90 degrees between the player's forward direction and
                            // the direction to the house means the house lies ahead. Houses behind
                            // the player, and null slots, have their marker hidden.
                            if (h != null && Vector3.Angle(Managers.playerManager.playerScript.gameObject.transform.forward, h.gameObject.transform.position - Managers.playerManager.playerScript.gameObject.transform.position) < 90f)
                            {
                                homeImages[i].enabled = true;
                                Managers.helpVector2 = Camera.main.WorldToScreenPoint(h.gameObject.transform.position);
                                // Clamping pins off-screen houses to the screen edge. For example,
                                // an x of 2100 on a 1920-wide screen becomes 1920. Z is set to 0
                                // for the UI position.
                                Managers.helpVector3.Set(
                                Mathf.Clamp(Managers.helpVector2.x, 0f, Screen.width),
                                Mathf.Clamp(Managers.helpVector2.y, 0f, Screen.height),
                                0);
                                homeImages[i].rectTransform.position = Managers.helpVector3;
                            }
                            else
                            {
                                homeImages[i].enabled = false;
                            }
                        }
                    }
                    yield return null;
                }
            }
            yield return null;
        }
    }
}
