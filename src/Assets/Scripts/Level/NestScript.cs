/*
 * Trigger on the nest that offers sleep when the player is tired enough. Staying in it shows the
 * special button with the third special image in the SLEEP state. Leaving hides it again.
 */
using UnityEngine;

public class NestScript : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        // The button is offered only when no other button is showing and curSleep is below
        // sleepEnableValue.
        if (other.gameObject == Managers.playerManager.playerScript.gameObject && !Managers.windowManager.specialButton.activeSelf && Managers.playerManager.curSleep < Managers.playerManager.sleepEnableValue)
        {
            Managers.windowManager.specialButton.SetActive(true);
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.SLEEP;
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[2];
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.playerManager.insideHouse == false && Managers.playerManager.sleeping == false)
        {
            // Only a button in the sleep state is hidden, so another action's button survives
            // leaving the nest.
            if(Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.SLEEP)
            {
                Managers.windowManager.specialButton.SetActive(false);
            }
            Managers.playerManager.foodHeapBillboard.SetActive(false);
        }
    }
}
