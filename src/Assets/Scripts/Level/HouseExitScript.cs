/*
 * Trigger at the house exit that offers the leave-home action to the player. Entering shows the
 * special button with the second special image and the EXIT_HOME state.
 */
using UnityEngine;

public class HouseExitScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Managers.playerManager.playerScript.gameObject)
        {
            Managers.windowManager.specialButton.SetActive(true);
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[1];
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.EXIT_HOME;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // The button is hidden on exit only while the player is still inside the house.
        if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.playerManager.insideHouse == true)
        {
            Managers.windowManager.specialButton.SetActive(false);
        }
    }
}
