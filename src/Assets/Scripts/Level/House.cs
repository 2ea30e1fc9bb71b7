/*
 * Holds one house's food heap, its nest progress and its family models, and reacts to the player.
 * Entering the trigger makes this house the player's target and turns the special button into an
 * enter-home action. ItemDrop stores the picked food or nest branch, and EatFromHeap turns stored
 * food into hunger and health. Both finish in HouseStateUpdate, which rebuilds the nest text, the
 * heap's scale and tiling, the billboards, the wife and kid models and the child state. It does
 * this from these fields and from the global managers.
 */
using System.Collections.Generic;
using UnityEngine;

public class House : MonoBehaviour
{
    /// <summary>
    /// Compared with playerManager.familyHouseId to decide whether this is the family's house,
    /// which gates the wife, kid and child visuals.
    /// </summary>
    public int houseId;

    public bool playerVisited;
    public GameObject houseExit;       
    public GameObject houseEnter;

    /// <summary>
    /// Cap for curFood in ItemDrop and the divisor for the heap fullness ratio in HouseStateUpdate.
    /// </summary>
    public int  maxFood = 20;          
    public int  curFood = 0;           
    [SerializeField]
    private GameObject foodHeapObj;

    public bool haveNest = false;
    /// <summary>
    /// Number of branches needed. When curNest reaches it, the nest is built, curNest resets to 0
    /// and durability starts at 100.
    /// </summary>
    public int  completeNest = 20;    
    public int  curNest = 0;           
    /// <summary>
    /// Percentage, kept within 0 to 100 by the clamp in ItemDrop, and shown in place of branch
    /// progress once the nest exists.
    /// </summary>
    public int  nestDurability = 0;    
    [SerializeField]
    private GameObject nestObj;
    [SerializeField]
    private MeshRenderer nestMesh;

    /// <summary>
    /// Shown only when the player has a wife and this is the family house. The child flag is
    /// written through playerManager.house.wifeObj, not through this field.
    /// </summary>
    public GameObject wifeObj;         
    [SerializeField]
    private GameObject kidObj;        

    private void OnTriggerEnter(Collider other)
    {
        // Makes this house the player's target and switches the special button to the enter-home
        // icon and state.
        if (other.gameObject == Managers.playerManager.playerScript.gameObject )
        {
            Managers.playerManager.playerScript.curTargetHouse = this;
            Managers.windowManager.specialButton.SetActive(true);
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[0];
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.ENTER_HOME;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // The button and billboards are hidden only when the player is neither inside the house
        // nor sleeping; in those cases leaving the trigger changes nothing.
        if(other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.playerManager.insideHouse == false && Managers.playerManager.sleeping == false)
        {
            Managers.windowManager.specialButton.SetActive(false);
            Managers.playerManager.foodHeapBillboard.SetActive(false);
            Managers.playerManager.wifeBillboard.SetActive(false);
        }
    }

    /// <summary>
    /// Handles the player's picked item: good food goes into the heap and branches go into the
    /// nest; bad food and any other item are only dropped.
    /// </summary>
    public void ItemDrop ()
    {
        ItemScript item = Managers.playerManager.playerScript.pickedItemObj.GetComponent<ItemScript>();
        if(item != null)
        { 
            if (item.isFood)
            {
                // Only food ids that come before BAD_FOOD in the enum are stored, so the enum's
                // order decides which food counts as good.
                if (item.itemId < ItemScript.ItemResource.BAD_FOOD)
                {
                    Managers.soundManager.PlayAudioClip(SoundIndex.COLLECT_SINGLE);
                    // Example: points 3, foodStoreQualityInc 1, curFood 18, maxFood 20 gives
                    // curFood 22, clamped to 20 below, while totalCornForGame still gains the full
                    // 4.
                    curFood += item.points + Managers.playerManager.foodStoreQualityInc;
                    Managers.playerManager.totalCornForGame += item.points + Managers.playerManager.foodStoreQualityInc;

                    if (curFood > maxFood)
                    {
                        curFood = maxFood;
                    }
                    if (curFood > 0)
                    {
                        foodHeapObj.SetActive(true);
                    }

                    Managers.playerManager.analyticsScript.foodCollected++;
                    Managers.playerManager.ExpGain(Managers.playerManager.expForCollect);
                    Managers.windowManager.windowGame.EXPBarUpdate();
                    // Refreshes the heap visuals and child eligibility with the new total before
                    // the item is handled.
                    HouseStateUpdate();

                    item.Drop();
                    item.Respawn(false);
                    // The picked object is taken out of both player lists where it is present,
                    // then the buttons are rebuilt from what remains.
                    if (Managers.playerManager.playerScript.items.Contains(Managers.playerManager.playerScript.pickedItemObj))
                    {
                        Managers.playerManager.playerScript.items.Remove(Managers.playerManager.playerScript.pickedItemObj);
                    }
                    if (Managers.playerManager.playerScript.foods.Contains(Managers.playerManager.playerScript.pickedItemObj))
                    {
                        Managers.playerManager.playerScript.foods.Remove(Managers.playerManager.playerScript.pickedItemObj);
                    }
                    Managers.playerManager.playerScript.UpdateButtons();

                    // The quest event carries the item's base points, without the storage quality
                    // bonus.
                    Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.DROP_IN_HOUSE, (int)item.itemId, item.points);
                }
                else
                {
                    item.Drop();
                }
            }
            else if (item.itemId == ItemScript.ItemResource.BRANCH)
            {
                // Before the nest exists, each branch adds exactly 1, whatever its quality. With
                // completeNest 20, the twentieth branch builds the nest.
                if (!haveNest)
                {
                    curNest++;
                    if (curNest >= completeNest)
                    {
                        curNest = 0;
                        nestDurability = 100;
                        haveNest = true;
                        nestMesh.enabled = true;
                        // Only shows the button if hidden. Its state and icon stay whatever they
                        // were.
                        if (!Managers.windowManager.specialButton.activeSelf)
                        {
                            Managers.windowManager.specialButton.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Once the nest exists, a branch repairs it by its quality. Example: 90 + 15
                    // is clamped to 100.
                    nestDurability = Mathf.Clamp(nestDurability + item.quality, 0, 100);
                }

                Managers.playerManager.ExpGain(Managers.playerManager.expForCollect);
                Managers.windowManager.windowGame.EXPBarUpdate();
                HouseStateUpdate();

                item.Respawn(false);
                if (Managers.playerManager.playerScript.items.Contains(Managers.playerManager.playerScript.pickedItemObj))
                {
                    Managers.playerManager.playerScript.items.Remove(Managers.playerManager.playerScript.pickedItemObj);
                }
                if (Managers.playerManager.playerScript.foods.Contains(Managers.playerManager.playerScript.pickedItemObj))
                {
                    Managers.playerManager.playerScript.foods.Remove(Managers.playerManager.playerScript.pickedItemObj);
                }
                Managers.playerManager.playerScript.UpdateButtons();

                // For branches, the quest event carries quality rather than points.
                Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.DROP_IN_HOUSE, (int)item.itemId, item.quality);
            }
            else
            {
                item.Drop();
            }
        } 
    }

    /// <summary>
    /// Turns heap food into hunger and health, at most 10 units per call, and only when there is a
    /// need large enough to matter.
    /// </summary>
    public void EatFromHeap()
    {
        if (curFood > 0)
        {
            int foodWithdrawn = 0;

            // Eats only if hunger or health is more than 10 × multiplier below its maximum.
            // Example: max 100 with multiplier 2 requires a current value below 80.
            if (Managers.playerManager.curHungry < (Managers.playerManager.maxHungry - 10 * Managers.playerManager.foodFromHeapMultiplier) || Managers.playerManager.curHealth < (Managers.playerManager.maxHealth - 10 * Managers.playerManager.foodFromHeapMultiplier))
            {
                int hungryHealthDif = 0;
                // The larger of the hunger and health deficits sets how much food is wanted.
                if ((Managers.playerManager.maxHungry - Managers.playerManager.curHungry) > (Managers.playerManager.maxHealth - Managers.playerManager.curHealth))
                {
                    hungryHealthDif = (Managers.playerManager.maxHungry - Managers.playerManager.curHungry);
                }
                else
                {
                    hungryHealthDif = (Managers.playerManager.maxHealth - Managers.playerManager.curHealth);
                }

                // A deficit of 10 or more takes 10 if the heap holds more than 10; otherwise it
                // takes the whole heap. Example: curFood 6 gives 6.
                if (hungryHealthDif >= 10)
                {
                    if (curFood - 10 > 0)
                    {
                        foodWithdrawn = 10;
                    }
                    else
                    {
                        foodWithdrawn = curFood;
                    }
                }
                else
                {
                    // A smaller deficit takes exactly that amount when the heap holds more than
                    // it.
                    if (curFood - hungryHealthDif > 0)
                    {
                        foodWithdrawn = hungryHealthDif;
                    }
                    else
                    {
                        foodWithdrawn = hungryHealthDif - curFood;
                    }
                }

                // If nothing is withdrawn, no animation, stat change or event happens.
                if (foodWithdrawn != 0)
                {
                    Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FOOD_EATED);
                    // The movement and idle flags are cleared so the eat flag decides the
                    // animation.
                    Managers.playerManager.playerScript._animator.SetBool("horIdle", false);
                    Managers.playerManager.playerScript._animator.SetBool("move", false);
                    Managers.playerManager.playerScript._animator.SetBool("horMove", false);
                    Managers.playerManager.playerScript._animator.SetBool("fly", false);
                    Managers.playerManager.playerScript.StartPause(PlayerManager.ActionPauseType.EAT);
                    Managers.playerManager.playerScript._animator.SetBool("idle", false);
                    Managers.playerManager.playerScript._animator.SetBool("eat", true);
                    // Both stats rise by withdrawn × multiplier, clamped to their maximums.
                    // Example: 10 × 2 moves curHungry from 70 to 90 with max 100.
                    Managers.playerManager.curHungry = Mathf.Clamp(Managers.playerManager.curHungry + (foodWithdrawn * Managers.playerManager.foodFromHeapMultiplier), 0, Managers.playerManager.maxHungry);
                    Managers.playerManager.curHealth = Mathf.Clamp(Managers.playerManager.curHealth + (foodWithdrawn * Managers.playerManager.foodFromHeapMultiplier), 0, Managers.playerManager.maxHealth);
                    curFood -= foodWithdrawn;

                    Managers.windowManager.windowGame.HungryBarUpdate();
                    Managers.windowManager.windowGame.HealthBarUpdate();
                    Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.FOOD_EATED, 0, foodWithdrawn);
                    Managers.playerManager.ExpGain(Managers.playerManager.expForEat);
                    Managers.windowManager.windowGame.EXPBarUpdate();
                    Managers.playerManager.playerScript.UpdateButtons();
                    HouseStateUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds every visual tied to this house from its fields. It is called after every food or
    /// nest change.
    /// </summary>
    public void HouseStateUpdate()
    {
        if (!haveNest)
        {
            // Before the nest exists the text shows branch progress, such as "5/20"; after that it
            // shows durability, such as "80%".
            Managers.windowManager.windowGame.houseNestText.text = curNest + "/" + completeNest;
        }
        else
        {
            Managers.windowManager.windowGame.houseNestText.text = nestDurability + "%";
        }

        if (haveNest)
        {
            nestMesh.enabled = true;
        }
        else
        {
            nestMesh.enabled = false;
            // Without a nest, the special button is hidden only when it is in the sleep state.
            if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.SLEEP && Managers.windowManager.specialButton.activeSelf)
            {
                Managers.windowManager.specialButton.SetActive(false);
            }
        }
        if(curFood > 0)
        {
            // Heap fullness from 0 to 1. Example: 10 of 20 gives 0.5; if foodForChild is 0.5 and
            // this is the family house, the child is enabled.
            float heapScale = (float)curFood / (float)maxFood;
            if (heapScale >= Managers.playerManager.foodForChild && Managers.playerManager.familyHouseId == houseId)
            {
                // This writes to the wife on playerManager.house, not to this house's own wifeObj
                // field.
                Managers.playerManager.house.wifeObj.GetComponent<HouseWife>().enableChild = true;
            }
            else
            {
                Managers.playerManager.house.wifeObj.GetComponent<HouseWife>().enableChild = false;
            }
            // The fullness ratio is mapped onto the start and end scales and applied uniformly,
            // through the shared helpVector3 scratch vector.
            heapScale = Mathf.Lerp(Managers.playerManager.foodHeapStartScale, Managers.playerManager.foodHeapEndScale, heapScale);
            Managers.helpVector3.x = heapScale;
            Managers.helpVector3.y = heapScale;
            Managers.helpVector3.z = heapScale;
            foodHeapObj.transform.localScale = Managers.helpVector3;
            foodHeapObj.SetActive(true);
            Managers.playerManager.foodHeapBillboard.SetActive(true);
            Managers.playerManager.foodHeapText.text = curFood + "/" + maxFood;

            // The ratio is recomputed because heapScale now holds the lerped scale. The texture
            // tiling follows the heap's fullness.
            heapScale = (float)curFood / (float)maxFood;
            heapScale = Mathf.Lerp(Managers.playerManager.foodHeapStartTile, Managers.playerManager.foodHeapEndTile, heapScale);
            Managers.helpVector2.x = heapScale;
            Managers.helpVector2.y = heapScale;
            // Reading Renderer.material gives this renderer its own material instance, so only
            // this heap's tiling changes.
            foodHeapObj.GetComponent<Renderer>().material.mainTextureScale = Managers.helpVector2;
        }
        else
        {
            Managers.playerManager.foodHeapBillboard.SetActive(false);
            foodHeapObj.SetActive(false);
            Managers.playerManager.house.wifeObj.GetComponent<HouseWife>().enableChild = false;
        }
        if (Managers.playerManager.haveWife && Managers.playerManager.familyHouseId == houseId)
        {
            Managers.playerManager.wifeBillboard.SetActive(true);
            wifeObj.SetActive(true);
        }
        else
        {
            Managers.playerManager.wifeBillboard.SetActive(false);
            wifeObj.SetActive(false);
        }

        // The kid model appears only in the winter scene, once a child exists, and only at the
        // family house.
        if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int)SeasonManager.Season.WINTER] && Managers.childManager.childStage != 0 && Managers.playerManager.familyHouseId == houseId)
        {
            kidObj.SetActive(true);
        }
        else
        {
            kidObj.SetActive(false);
        }

        // Outside winter, with a child and either the family house or a child in BACK_SITTING
        // state, the child is put in the nest if the player is inside. The return then skips the
        // disabling below.
        if (Managers.playerManager.familyHouseId == houseId || Managers.childManager.state == ChildScript.ChildState.BACK_SITTING)
        {
            if (Managers.childManager.childStage != 0 && Managers.windowManager.levelName != Managers.seasonManager.seasonScenes[(int)SeasonManager.Season.WINTER])
            {
                if (Managers.playerManager.insideHouse)
                {
                    Managers.childManager.ChangeState(ChildScript.ChildState.NEST_SITTING);
                }
                return;
            }
        }
        // In every other case where the player is inside, the child is disabled.
        if(Managers.playerManager.insideHouse)
            Managers.childManager.ChangeState(ChildScript.ChildState.DISABLED);
    }
}
