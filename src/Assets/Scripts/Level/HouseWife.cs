/*
 * Trigger around the wife inside the house that offers the create-child action. It also holds
 * enableChild, which House.HouseStateUpdate sets from the heap's fullness.
 */
using UnityEngine;

public class HouseWife : MonoBehaviour
{
    public bool enableChild;

    private void OnTriggerStay(Collider other)
    {
        // The offer needs all of the following: the player, a non-winter season, a wife, no child
        // yet, enableChild, and heap fullness of at least foodForChild. Example: 12 of 20 passes
        // with a foodForChild of 0.6. The player's house must also be the family house. The check
        // repeats every frame while the player stays.
        if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.seasonManager.curSeason != SeasonManager.Season.WINTER &&
            Managers.playerManager.haveWife && Managers.childManager.childStage == 0 && enableChild &&
            (float)(Managers.playerManager.house.curFood) / (float)(Managers.playerManager.house.maxFood) >= Managers.playerManager.foodForChild &&
            Managers.playerManager.house.houseId == Managers.playerManager.familyHouseId)
        {
            Managers.windowManager.specialButton.SetActive(true);
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[5];
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.CHILD_CREATE;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // The button is left alone when it is in the sleep state.
        if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.playerManager.insideHouse == true && Managers.windowManager.specialButtonState != WindowManager.SpecialButtonState.SLEEP)
        {
            Managers.windowManager.specialButton.SetActive(false);
        }
    }
}
