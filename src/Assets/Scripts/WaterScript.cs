/*
 * Shows the drink button while a thirsty player stands in this trigger and hides it when they
 * leave.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour
{
    void OnTriggerExit(Collider other) {
        // Hides the button only if it is still in the DRINK state, so other actions that share the
        // button stay visible.
        if(other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.DRINK)
        {
            Managers.windowManager.specialButton.SetActive(false);
        }
    }
    void OnTriggerStay(Collider other) {
        // The activeSelf check stops the button being reassigned on every physics step and keeps
        // it from overriding another action that is already shown.
        if(other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.playerManager.thirsty == true && Managers.windowManager.specialButton.activeSelf == false)
        {
            Managers.windowManager.specialButton.SetActive(true);
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[4];
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DRINK;
        }
    }
}
