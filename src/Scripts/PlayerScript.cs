/*
 * Runs the player character: the game's buttons call its public methods, trigger contacts keep
 * lists of nearby items, and a coroutine drains hunger, sleep, thirst and warmth every 0.1
 * seconds. Almost all shared state (health, hunger, sleep, freeze, house, actionPause, sleeping,
 * isDead) lives on Managers.playerManager, which these methods read and write in place. Timed
 * actions go through StartPause, which sets actionPause and runs the ActionPause coroutine; most
 * buttons do nothing while actionPause is set, so one timed action runs at a time. The items and
 * foods lists feed UpdateButtons, which enables or hides the pick, eat, child-eat and special
 * buttons. Death is handled inside Damage and undone by Respawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    /// <summary>
    /// Origin of the attack probe: the overlap box is centred at this position plus forward times
    /// half of attackRange.
    /// </summary>
    public Transform center;

    /// <summary>
    /// Seconds since the last swing. Update stops adding once it reaches attackInterval, and
    /// AttackButton sets it back to 0.
    /// </summary>
    private float attackCooldown;
    /// <summary>
    /// While true, Update calls AttackButton every frame, so a held button swings again as soon as
    /// the cooldown allows. Update forces it false while sleeping.
    /// </summary>
    public bool attackButtonPressed;
    /// <summary>
    /// Half-extents for Physics.OverlapBox, set in Start; 1.3 on each axis gives a box 2.6 units
    /// wide.
    /// </summary>
    private Vector3 attackBox;
    /// <summary>
    /// Hunger, sleep and freeze accumulators. BodyState adds 0.1 to each per awake tick and
    /// compares it with the matching interval, so they only advance while the player is not
    /// sleeping.
    /// </summary>
    private float hungryIncCooldown;
    private float sleepIncCooldown;
    private float freezeIncCooldown;
    /// <summary>
    /// Advanced 0.1 per awake BodyState tick. Once it reaches drinkWaterInterval, thirsty is set,
    /// and DrinkingButton puts it back to 0.
    /// </summary>
    public float drinkWaterCooldown;
    public ParticleSystem levelParticle;
    public ParticleSystem poisonParticle;
    public ParticleSystem goldCornParticle;
    public ParticleSystem questParticle;
    public ParticleSystem diggingParticle;
    public ParticleSystem iceCornParticle;

    /// <summary>
    /// Every object with an ItemScript inside this trigger. OnTriggerEnter and OnTriggerExit keep
    /// it without duplicates, and EatButton removes the entry it consumes.
    /// </summary>
    public List<GameObject> items = new List<GameObject>();
    /// <summary>
    /// Subset of items whose ItemScript has isFood set. UpdateButtons and EatButton read ItemScript
    /// from these entries without a null check, relying on OnTriggerEnter only adding objects that
    /// have one.
    /// </summary>
    public List<GameObject> foods = new List<GameObject>();

    /// <summary>
    /// House that EnterHouseButton adopts as playerManager.house when it is not null.
    /// </summary>
    public House curTargetHouse;

    /// <summary>
    /// True only while an item is held. pickedItem can still point at an earlier item when this is
    /// false, because EatButton assigns pickedItem without setting picked.
    /// </summary>
    public bool picked;
    public ItemScript pickedItem;
    public GameObject pickedItemObj;

    /// <summary>
    /// Set while a collider on layer 13 is in the trigger. haveFamilyObj is the flag UpdateButtons
    /// uses to offer the FAMILY_CREATE special button.
    /// </summary>
    private GameObject curFamilyObj;
    private bool haveFamilyObj;

    [HideInInspector]
    public Animator _animator;

    public bool childButtonsEnable = true;

    /// <summary>
    /// Handle to the running AIBarState, so that switching targets stops the old bar loop before a
    /// new one starts.
    /// </summary>
    private Coroutine aiBarRoutine;

    /// <summary>
    /// Length in seconds of the current timed action. It is paired with the elapsed time in
    /// curActionCooldown, and both are reset by StartPause.
    /// </summary>
    private float curActionInterval = 1f;
    private float curActionCooldown;

    /// <summary>
    /// Handle to the running ActionPause, so a new pause can stop the old one.
    /// </summary>
    private Coroutine actionPauseCor;

    /// <summary>
    /// Heap that SnowHeapButton digs. While it is null, digging is refused.
    /// </summary>
    public SnowHeapScript snowHeap;



    /// <summary>
    /// Converts the pause enum's integer value from milliseconds to seconds, so a member worth 1500
    /// lasts 1.5 s. A running pause is stopped before the new one starts, so the old pause's
    /// cleanup at the end of ActionPause never runs and only the new coroutine clears actionPause.
    /// StartCoroutine runs ActionPause synchronously up to its first yield, so interval overrides
    /// made there (DIGGING) take effect before the timing loop begins.
    /// </summary>
    public void StartPause(PlayerManager.ActionPauseType pause)
    {
        curActionCooldown = 0;
        curActionInterval = (int)pause / 1000f;
        Managers.playerManager.actionPause = true;

        if(actionPauseCor != null)
        {
            StopCoroutine(actionPauseCor);
        }

        actionPauseCor = StartCoroutine(ActionPause(pause));
    }

    /// <summary>
    /// Runs one timed action. EAT, DRINKING and DIGGING show a progress bar with a localized label,
    /// taken from dynamicTexts by language row and text column. DIE clears any in-progress action
    /// up front. The loop then advances by Time.deltaTime once per frame until the interval passes
    /// or the player is dead, restores the idle animation, finishes TAKE_WIFE by moving into the
    /// house, and releases actionPause.
    /// </summary>
    IEnumerator ActionPause(PlayerManager.ActionPauseType pause)
    {
        if(pause == PlayerManager.ActionPauseType.EAT)
        {
            Managers.windowManager.windowGame.actionProgressBar.fillAmount = 0;
            Managers.windowManager.windowGame.actionProgressObj.SetActive(true);
            Managers.windowManager.windowGame.actionProgressText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 0];
        }

        if(pause == PlayerManager.ActionPauseType.DRINKING)
        {
            Managers.windowManager.windowGame.actionProgressBar.fillAmount = 0;
            Managers.windowManager.windowGame.actionProgressObj.SetActive(true);
            Managers.windowManager.windowGame.actionProgressText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 1];
        }

        if(pause == PlayerManager.ActionPauseType.DIGGING)
        {
            Managers.windowManager.windowGame.actionProgressBar.fillAmount = 0;
            Managers.windowManager.windowGame.actionProgressObj.SetActive(true);
            Managers.windowManager.windowGame.actionProgressText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 13];

            // Digging ignores the enum's duration and uses diggingSpeed instead, in seconds.
            curActionInterval = Managers.playerManager.diggingSpeed;
        }

        // Damage calls StartPause(DIE) before it sets isDead, so this pause runs at least one
        // frame. It ends on the first frame after isDead becomes true, because the loop condition
        // checks isDead.
        if(pause == PlayerManager.ActionPauseType.DIE)
        {
            Managers.windowManager.windowGame.actionProgressObj.SetActive(false);
            _animator.SetBool("eat", false);
            if (_animator.GetBool("dig"))
            {
                _animator.SetBool("dig", false);
            }
            if(diggingParticle != null && diggingParticle.isPlaying)
            {
                diggingParticle.Stop();
            }
            _animator.SetBool("idle", true);
        }

        // Fill is elapsed time over interval. For example, 0.5 s into a 2 s action the bar shows
        // 0.25. Time.deltaTime is scaled time, so a zero time scale stalls the action.
        while (curActionCooldown < curActionInterval && !Managers.playerManager.isDead)
        {
            if(pause == PlayerManager.ActionPauseType.EAT || pause == PlayerManager.ActionPauseType.DRINKING || pause == PlayerManager.ActionPauseType.DIGGING)
            {
                Managers.windowManager.windowGame.actionProgressBar.fillAmount = curActionCooldown / curActionInterval;
            }

            curActionCooldown += Time.deltaTime;
            yield return null;
        }

        // Ending cleanup mirrors the DIE branch. It also clears "drink", which DrinkingButton
        // sets, and stops the dig particles started by SnowHeapButton.
        if (pause == PlayerManager.ActionPauseType.EAT || pause == PlayerManager.ActionPauseType.DRINKING || pause == PlayerManager.ActionPauseType.DIGGING)
        {
            Managers.windowManager.windowGame.actionProgressObj.SetActive(false);
            _animator.SetBool("eat", false);
            _animator.SetBool("drink", false);
            if (_animator.GetBool("dig"))
            {
                _animator.SetBool("dig", false);
            }
            if (diggingParticle != null && diggingParticle.isPlaying)
            {
                diggingParticle.Stop();
            }
            _animator.SetBool("idle", true);
        }

        // The wife object is destroyed only once the pause completes. EnterHouseButton then moves
        // the player into playerManager.house, which must be set.
        if (pause == PlayerManager.ActionPauseType.TAKE_WIFE)
        {
            Destroy(Managers.playerManager.wifeObjs.gameObject);
            EnterHouseButton();
        }

        // Reached only when the coroutine runs to completion. A pause stopped by a newer
        // StartPause leaves this to the newer coroutine.
        Managers.playerManager.actionPause = false;
    }

    /// <summary>
    /// Caches the Animator used by every action, and starts the needs loop, which runs for the
    /// component's lifetime.
    /// </summary>
    private void Start()
    {
        _animator = GetComponent<Animator>();

        attackBox = new Vector3(1.3f, 1.3f, 1.3f);

        StartCoroutine(BodyState());
    }

    private void Update()
    {
        // Capped growth: once the cooldown reaches the interval it stays there until the next
        // swing resets it.
        if (attackCooldown < Managers.playerManager.attackInterval)
        {
            attackCooldown += Time.deltaTime;
        }

        if(Managers.playerManager.sleeping)
        {
            attackButtonPressed = false;
        }

        if (attackButtonPressed)
        {
            AttackButton();
        }
    }

    /// <summary>
    /// Subtracts amount and clamps health to [0, maxHealth], so a negative amount heals. For
    /// example, with health 80 of 100, Damage(-30) gives 100. Passing animate false skips only the
    /// hit reaction.
    /// </summary>
    public void Damage(int amount, bool animate = true)
    {
        Managers.playerManager.curHealth = Mathf.Clamp(Managers.playerManager.curHealth - amount, 0, Managers.playerManager.maxHealth);
        Managers.windowManager.windowGame.HealthBarUpdate();

        // The bookkeeping outside the isDead guard (death counter, ad flags, sleeping) repeats on
        // every call that leaves health at zero. The animator switch, child disabling and death
        // screen happen only on the first such call.
        if (Managers.playerManager.curHealth <= 0)
        {
            StartPause(PlayerManager.ActionPauseType.DIE);
            Managers.playerManager.playerMove.wingsObj.SetActive(false);

            Managers.playerManager.curHealth = 0;
            Managers.playerManager.analyticsScript.deaths++;
            Managers.playerManager.adScript.isDeadAd = true;
            // Setting sleeping stops BodyState from draining needs or dealing further damage while
            // dead, and makes Update drop any held attack.
            Managers.playerManager.sleeping = true;
            Managers.playerManager.adScript.adPause = true;

            if (!Managers.playerManager.isDead)
            {
                Managers.playerManager.isDead = true;

                _animator.SetBool("horIdle", false);
                _animator.SetBool("move", false);
                _animator.SetBool("horMove", false);
                _animator.SetBool("fly", false);
                _animator.SetBool("idle", false);
                _animator.SetBool("dead", true);
                _animator.SetTrigger("Die");

                if (Managers.childManager.child != null)
                {
                    Managers.childManager.ChangeState(ChildScript.ChildState.DISABLED);
                }
                Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.DIE, false);
            }

            // Records which house holds the family so it can be shown after death, but only when
            // the player owns a house and has a wife.
            if(Managers.playerManager.house != null && Managers.playerManager.haveWife)
            {
                Managers.playerManager.familyHouseId = Managers.playerManager.house.houseId;
                Managers.playerManager.house.HouseStateUpdate();
            }
        }
        else
        {
            // The hit reaction plays only when grounded and not flying, and only if animate is
            // true. BodyState's starvation and freeze damage pass false.
            if (Managers.playerManager.playerMove.hitGround && !_animator.GetBool("fly"))
            {
                if (animate)
                    _animator.SetTrigger("TakeDamage");
            }
        }
    }

    /// <summary>
    /// Sends the player into their house through EnterHouseButton, which also wears the nest and
    /// sets insideHouse, or to the start position when no house exists. Stats are restored to fixed
    /// fractions using integer division: maxHungry 100 gives hunger 33. Sleep is raised to at least
    /// 100. isDead is cleared last, after the animator and bars have been reset.
    /// </summary>
    public void Respawn()
    {
        if (Managers.playerManager.house != null)
        {
            Managers.playerManager.playerScript.EnterHouseButton();
        }
        else
        {
            transform.position = Managers.playerManager.playerStartPos;
        }
        Managers.playerManager.curHealth = Managers.playerManager.maxHealth / 2;
        Managers.playerManager.curHungry = Managers.playerManager.maxHungry / 3;
        if(Managers.playerManager.curSleep < 100)
        {
            Managers.playerManager.curSleep = 100;
        }
        _animator.SetTrigger("Respawn");
        _animator.SetBool("dead", false);
        _animator.SetBool("idle", true);
        Managers.windowManager.windowGame.HealthBarUpdate();
        Managers.windowManager.windowGame.HungryBarUpdate();
        Managers.windowManager.windowGame.SleepBarUpdate();
        Managers.playerManager.isDead = false;
    }

    /// <summary>
    /// A swing needs no active pause, a full cooldown and ground contact. It starts an ATTACK pause
    /// so other actions wait for it, plays one of two sounds, and probes the box in front of
    /// center.
    /// </summary>
    public void AttackButton()
    {
        if (!Managers.playerManager.actionPause && attackCooldown >= Managers.playerManager.attackInterval && Managers.playerManager.playerMove.hitGround)
        {
            StartPause(PlayerManager.ActionPauseType.ATTACK);
            attackCooldown = 0;
            // Random.Range with int arguments excludes the upper bound, so only sound indices 5
            // and 6 are chosen.
            Managers.soundManager.PlayAudioClip((SoundIndex)Random.Range(5, 7));
            _animator.SetBool("horIdle", false);
            _animator.SetBool("move", false);
            _animator.SetBool("horMove", false);
            _animator.SetBool("fly", false);
            _animator.SetTrigger("Attack");
            _animator.SetBool("idle", true);
            // Returns every collider overlapping the box. The loop below damages only the first
            // one found on layer 9, so each swing hits a single target.
            Collider[] _targets = Physics.OverlapBox(center.transform.position + transform.forward * (Managers.playerManager.attackRange / 2f), attackBox);
            for (int i = 0; i < _targets.Length; i++)
            {
                if (_targets[i].gameObject.layer == 9)
                {
                    // Every layer-9 collider must carry an IDamageable; the result is used without
                    // a null check. Damage is truncated to int: attackDamage 10 times multiplier
                    // 1.25 gives 12.
                    IDamageable _target = _targets[i].gameObject.GetComponent<IDamageable>();
                    _target.Damage((int)(Managers.playerManager.attackDamage*Managers.playerManager.attackMultiplier));

                    AIScript _aiscript = _targets[i].gameObject.GetComponent<AIScript>();

                    if(_aiscript != null)
                    {
                        // The bar coroutine restarts only when the bar is hidden or the target has
                        // changed, so repeated hits on the same enemy keep the running loop.
                        // Aggression is switched on for the new target.
                        if (!Managers.windowManager.enemyHealthBarObj.activeSelf || Managers.playerManager.aiTarget != _aiscript)
                        {
                            if(aiBarRoutine != null)
                            {
                                StopCoroutine(aiBarRoutine);
                            }

                            Managers.playerManager.aiTarget = _aiscript;
                            _aiscript.aggressionEnable = true;
                            aiBarRoutine = StartCoroutine(AIBarState());
                        }
                    }

                    if(_aiscript != null)
                    {
                        Managers.childManager.PlayerAttack(_aiscript);
                    }

                    Managers.windowManager.windowGame.EnemyBarUpdate();

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Eats the first food in foods that the child is not currently eating; an item is skipped only
    /// when it is the child's curFood and the child is in the EAT state. The food is held if it was
    /// not already, an EAT pause starts, and the item is respawned. Its quality then feeds health
    /// and hunger, and quests and experience follow. If no food qualifies and the player is inside
    /// the house, the house's stored food is eaten instead.
    /// </summary>
    public void EatButton()
    {
        if (!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            int eatenIndex = -1;
            for (int i = 0; i < foods.Count; i++)
            {
                ItemScript _itemScript = foods[i].GetComponent<ItemScript>();

                if(_itemScript != null)
                {
                    if (_itemScript.isFood && (Managers.childManager.child == null || (_itemScript != Managers.childManager.child.curFood || (_itemScript == Managers.childManager.child.curFood && Managers.childManager.state != ChildScript.ChildState.EAT))))
                    {
                        if (!picked || pickedItem != _itemScript)
                        {
                            pickedItem = _itemScript;
                            pickedItem.Pick();
                        }
                        _animator.SetBool("horIdle", false);
                        _animator.SetBool("move", false);
                        _animator.SetBool("horMove", false);
                        _animator.SetBool("fly", false);
                        StartPause(PlayerManager.ActionPauseType.EAT);
                        _animator.SetBool("idle", false);
                        _animator.SetBool("eat", true);
                        Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FOOD_EATED, null, null);
                        // Respawns the eaten item. Its quality is still read after this call, for
                        // health, hunger and the quest event.
                        _itemScript.Respawn(false);
                        if (_itemScript.itemId == ItemScript.ItemResource.BAD_FOOD)
                        {
                            poisonParticle.Play();
                            // Bad food passes the negated quality to Damage, so the sign of
                            // quality decides whether health goes up or down. The hit animation is
                            // suppressed.
                            Damage(-_itemScript.quality, false);
                        }
                        else
                        {
                            if (Managers.playerManager.curHealth + _itemScript.quality > Managers.playerManager.maxHealth)
                            {
                                Managers.playerManager.curHealth = Managers.playerManager.maxHealth;
                            }
                            else
                            {
                                Managers.playerManager.curHealth = Managers.playerManager.curHealth + _itemScript.quality;
                            }
                        }
                        // realQuality is the hunger actually gained after capping. For example,
                        // with hunger 90 of 100 and quality 25, hunger becomes 100 and realQuality
                        // is 10. That capped amount, not the raw quality, is reported to the quest
                        // system.
                        int realQuality = 0;
                        if (Managers.playerManager.curHungry + _itemScript.quality > Managers.playerManager.maxHungry)
                        {
                            realQuality = Managers.playerManager.maxHungry - Managers.playerManager.curHungry;
                            Managers.playerManager.curHungry = Managers.playerManager.maxHungry;
                        }
                        else
                        {
                            Managers.playerManager.curHungry = Managers.playerManager.curHungry + _itemScript.quality;
                            realQuality = _itemScript.quality;
                        }
                        Managers.windowManager.windowGame.HealthBarUpdate();
                        Managers.windowManager.windowGame.HungryBarUpdate();
                        Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.FOOD_EATED, (int)_itemScript.itemId, realQuality);
                        Managers.playerManager.ExpGain(Managers.playerManager.expForEat);
                        Managers.windowManager.windowGame.EXPBarUpdate();

                        eatenIndex = i;
                        // By this point pickedItem is the eaten item in every case. When something
                        // was held, the eaten item is respawned again and the hold is dropped,
                        // resetting the pick icon.
                        if (picked)
                        {
                            pickedItem.Respawn(false);
                            picked = false;
                            Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[0];
                        }
                        break;
                    }
                }
            }
            // Removal happens after the loop so that indices do not shift while scanning. The
            // entry is taken out of items as well, because the trigger exit for a respawned item
            // may not arrive.
            if(eatenIndex != -1)
            {
                if(items.Contains(foods[eatenIndex]))
                {
                    items.Remove(foods[eatenIndex]);
                }
                foods.RemoveAt(eatenIndex);
            }
            else
            {
                if (Managers.playerManager.insideHouse)
                {
                    Managers.playerManager.house.EatFromHeap();
                }
            }
            UpdateButtons();
        }
    }

    /// <summary>
    /// Toggles holding. A held item is dropped where the player stands when outside, or handed to
    /// the house through ItemDrop when inside. Otherwise the first entry of items with an
    /// ItemScript is picked, and the pick button icon switches between pickSprites[1] (holding) and
    /// pickSprites[0] (empty).
    /// </summary>
    public void PickButton()
    {
        if(!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            if (picked)
            {
                if (!Managers.playerManager.insideHouse)
                {
                    pickedItem.Drop();
                }
                else
                {
                    Managers.playerManager.house.ItemDrop();
                }
                picked = false;
                Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[0];
                UpdateButtons();
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {

                    ItemScript _itemScript = items[i].GetComponent<ItemScript>();

                    if(_itemScript != null)
                    {
                        pickedItem = _itemScript;
                        picked = true;
                        Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[1];
                        pickedItem.Pick();
                        pickedItemObj = items[i];
                        break;
                    }
                }
                UpdateButtons();
            }
        }
    }

    /// <summary>
    /// Has no actionPause check, because ActionPause and Respawn call it directly. After adopting
    /// curTargetHouse, playerManager.house must be non-null, since the nest and position steps
    /// dereference it unguarded. Each entry wears the nest: durability 30 with 10 per enter leaves
    /// 20. Reaching 0 removes the nest. The camera snaps to the orbit target's pose, and movement
    /// correction is turned off while inside.
    /// </summary>
    public void EnterHouseButton()
    {
        if (curTargetHouse != null)
        {
            Managers.playerManager.house = curTargetHouse;
        }
        if (Managers.playerManager.house != null)
        { 
            Managers.playerManager.house.playerVisited = true;
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.HOUSE_VISITED, null, null);
        }
        if (Managers.playerManager.house.haveNest)
        {
            Managers.playerManager.house.nestDurability = Mathf.Clamp(Managers.playerManager.house.nestDurability - Managers.playerManager.houseDurabilityPerEnter, 0, 100);
        }
        if (Managers.playerManager.house.nestDurability == 0 && Managers.playerManager.house.haveNest)
        {
            Managers.playerManager.house.curNest = 0;
            Managers.playerManager.house.haveNest = false;
        }
        transform.position = Managers.playerManager.house.houseEnter.transform.position;
        Camera.main.transform.position = Managers.playerManager.orbitCamera.target.position;
        Camera.main.transform.rotation = Managers.playerManager.orbitCamera.target.rotation;
        Managers.playerManager.playerMove.needCorrection = false;
        transform.up = Vector3.up;
        Managers.playerManager.insideHouse = true;
        Managers.windowManager.windowGame.houseNestPanel.SetActive(true);
        Managers.playerManager.house.HouseStateUpdate();

        Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.HOUSE_ENTER, 0, 0);
    }

    /// <summary>
    /// Reverses EnterHouseButton's placement: moves to the exit, snaps the camera, turns movement
    /// correction back on, and hides the house panel and the special button.
    /// </summary>
    public void ExitHouseButton()
    {
        if(!Managers.playerManager.actionPause)
        {
            transform.position = Managers.playerManager.house.houseExit.transform.position;
            Camera.main.transform.position = Managers.playerManager.orbitCamera.target.position;
            Camera.main.transform.rotation = Managers.playerManager.orbitCamera.target.rotation;
            Managers.playerManager.playerMove.needCorrection = true;
            Managers.playerManager.insideHouse = false;
            Managers.windowManager.windowGame.houseNestPanel.SetActive(false);
            Managers.windowManager.specialButton.SetActive(false);
        }
    }

    /// <summary>
    /// Restores sleep by an amount that depends on where the player is. Inside with a nest gives
    /// sleepInsideNest, experience and nest wear; outside gives sleepOutside; inside without a nest
    /// gives sleepInsideHouse. Every branch then sets sleeping, which stops BodyState from draining
    /// needs, and shows the sleep screen.
    /// </summary>
    public void SleepButton()
    {
        if(!Managers.playerManager.actionPause)
        {
            if (Managers.playerManager.insideHouse && Managers.playerManager.house.haveNest)
            {
                Managers.playerManager.curSleep = Mathf.Clamp(Managers.playerManager.curSleep + Managers.playerManager.sleepInsideNest, 0, Managers.playerManager.maxSleep);
                Managers.windowManager.windowGame.HealthBarUpdate();
                Managers.windowManager.windowGame.HungryBarUpdate();
                Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.SLEEPED, 0, 0);
                Managers.playerManager.ExpGain(Managers.playerManager.expForSleep);
                Managers.windowManager.windowGame.EXPBarUpdate();
                Managers.playerManager.house.nestDurability = Mathf.Clamp(Managers.playerManager.house.nestDurability - Managers.playerManager.houseDurabilityPerSleep, 0, 100);
                if (Managers.playerManager.house.nestDurability == 0)
                {
                    Managers.playerManager.house.haveNest = false;
                    Managers.playerManager.house.curNest = 0;
                }
            }
            else if (!Managers.playerManager.insideHouse)
            {
                // Sleeping outside in the winter scene costs warmth. BodyState deals damage when
                // curFreeze is at or below 0, so lowering it moves toward harm. With no
                // freezeResist it drops straight to 0; otherwise it loses half of maxFreeze, for
                // example 70 of 100 becomes 20.
                if (Managers.windowManager.levelName.Equals(Managers.seasonManager.seasonScenes[(int)SeasonManager.Season.WINTER]))
                {
                    if(Managers.playerManager.freezeResist == 0)
                    {
                        Managers.playerManager.freezeStats.curFreeze = 0;
                    }
                    else
                    {
                        Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze - Managers.playerManager.freezeStats.maxFreeze / 2f, 0, Managers.playerManager.freezeStats.maxFreeze);
                    }
                    Managers.playerManager.playerScript.UpdateFreezeTexture();
                    Managers.windowManager.windowGame.FreezeBarUpdate(0.5f, false);
                }
                Managers.playerManager.curSleep = Mathf.Clamp(Managers.playerManager.curSleep + Managers.playerManager.sleepOutside, 0, Managers.playerManager.maxSleep);
                Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.SLEEPED, 0, 0);
            }
            else
            {
                Managers.playerManager.curSleep = Mathf.Clamp(Managers.playerManager.curSleep + Managers.playerManager.sleepInsideHouse, 0, Managers.playerManager.maxSleep);
                Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.SLEEPED, 0, 0);
            }
            Managers.playerManager.sleeping = true;
            Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.SLEEP, false);
            Managers.windowManager.specialButton.SetActive(false);
            if (Managers.playerManager.house != null && Managers.playerManager.haveWife)
            {
                Managers.playerManager.familyHouseId = Managers.playerManager.house.houseId;
            }
            Managers.windowManager.windowGame.SleepBarUpdate();
        }
    }

    /// <summary>
    /// Shows the enemy health bar, with a name taken from dynamicTexts column 6 plus the target's
    /// AIid. It then polls once per second until the target dies, loses aggression or the player's
    /// health reaches 0, so the bar can linger up to a second after the end.
    /// </summary>
    IEnumerator AIBarState()
    {
        Managers.windowManager.enemyHealthBarObj.SetActive(true);

        Managers.windowManager.enemyHealthName.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 6 + (int)Managers.playerManager.aiTarget.AIid];

        while (Managers.playerManager.aiTarget.curHealth > 0 && Managers.playerManager.aiTarget.aggressionEnable && Managers.playerManager.curHealth > 0)
        {
            yield return new WaitForSeconds(1);
        }

        Managers.windowManager.enemyHealthBarObj.SetActive(false);
    }

    /// <summary>
    /// Adds the entering object to foods and items only when it is not already listed. A layer-13
    /// collider marks the family object.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        ItemScript _itemScript = other.gameObject.GetComponent<ItemScript>();
        if (_itemScript != null && _itemScript.isFood && !foods.Contains(other.gameObject))
        {
            foods.Add(other.gameObject);
        }
        if (_itemScript != null && !items.Contains(other.gameObject))
        {
            items.Add(other.gameObject);
        }
        if(other.gameObject.layer == 13)
        {
            curFamilyObj = other.gameObject;
            haveFamilyObj = true;
        }
        UpdateButtons();
    }

    /// <summary>
    /// A single flag tracks the family object: any layer-13 collider leaving clears it, even if
    /// another one is still inside.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        ItemScript _itemScript = other.gameObject.GetComponent<ItemScript>();
        if (_itemScript != null && _itemScript.isFood && foods.Contains(_itemScript.gameObject))
        {
            foods.Remove(other.gameObject);
        }
        if (_itemScript != null && items.Contains(_itemScript.gameObject))
        {
            items.Remove(other.gameObject);
        }
        if (other.gameObject.layer == 13)
        {
            curFamilyObj = null;
            haveFamilyObj = false;
        }
        UpdateButtons();
    }


    /// <summary>
    /// Pick is enabled exactly when items is non-empty. Outside, eat is allowed with food nearby
    /// and nothing held, or with a held food. While the child rides on the player's back, eat is
    /// disabled only if a child object exists. Inside, the house's food stock also counts.
    /// </summary>
    public void UpdateButtons()
    {
        if(items.Count > 0)
        {
            Managers.windowManager.pickButton.interactable = true;
        }
        else
        {
            Managers.windowManager.pickButton.interactable = false;
        }
        if (!Managers.playerManager.insideHouse)
        {
            if ((foods.Count > 0 && !picked) || (picked && pickedItem.isFood))
            {
                if (Managers.childManager.state != ChildScript.ChildState.BACK_SITTING)
                {
                    Managers.windowManager.eatButton.interactable = true;
                }
                else if(Managers.childManager.child != null)
                {
                    Managers.windowManager.eatButton.interactable = false;
                }

                // For a following or idle child, the child-eat button is first hidden when the
                // child's food is the held item or has not yet respawned. It is then shown for the
                // first non-bad food other than the held one. That food is written into
                // child.curFood as a side effect, which is what EatButton later checks to leave it
                // alone.
                if (Managers.childManager.child != null && (Managers.childManager.state == ChildScript.ChildState.FOLLOWING || Managers.childManager.state == ChildScript.ChildState.IDLE))
                {
                    if ((Managers.childManager.child.curFood == pickedItem && picked) || (Managers.childManager.child.curFood != null && !Managers.childManager.child.curFood.respawned))
                    {
                    Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                    }
                    for (int i = 0; i < foods.Count; i++)
                    {
                        ItemScript _itemScript = foods[i].GetComponent<ItemScript>();

                        if (_itemScript.isFood && _itemScript.itemId != ItemScript.ItemResource.BAD_FOOD && ((picked && _itemScript != pickedItem) || (!picked)))
                        {
                            Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(true);
                            Managers.childManager.child.curFood = _itemScript;
                            break;
                        }
                    }
                }
                else
                {
                    Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                }
            }
            else
            {
                Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                Managers.windowManager.eatButton.interactable = false;
            }
        }
        else
        {
            if (((foods.Count > 0 || Managers.playerManager.house.curFood > 0) && !picked) || (picked && pickedItem.isFood))
            {
                Managers.windowManager.eatButton.interactable = true;
            }
            else
            {
                Managers.windowManager.eatButton.interactable = false;
            }
        }

        // The special button becomes FAMILY_CREATE only with a family object in range and
        // questHelpers[6] satisfied. Otherwise it is hidden only when it was showing
        // FAMILY_CREATE, so other special uses are left alone.
        if(haveFamilyObj && (Managers.questManager.questHelpers[6].IsSatisfies()))
        {
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[3];
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.FAMILY_CREATE;
            Managers.windowManager.specialButton.SetActive(true);
        }
        else if(Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.FAMILY_CREATE)
        {
            Managers.windowManager.specialButton.SetActive(false);
        }
    }

    /// <summary>
    /// In winter, maps warmth onto a texture band. curValue is 1 minus curFreeze over maxFreeze,
    /// and band i is the one with thresholds[i] &lt;= curValue &lt; thresholds[i+1], the last band
    /// being open-ended, so the thresholds must ascend. For example, with thresholds {0, 0.5, 0.8}
    /// and curFreeze 30 of 100, curValue is 0.7, which is band 1. It returns true only when the
    /// band differs from the stored one, storing the new band.
    /// </summary>
    bool CheckFreezeTextureIndex()
    {
        if(Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
        {
            for (int i = 0; i < Managers.playerManager.freezeStats.freezeTextureEnableValues.Length; i++)
            {
                float curValue = (1 - (Managers.playerManager.freezeStats.curFreeze / Managers.playerManager.freezeStats.maxFreeze));
                if ((curValue >= Managers.playerManager.freezeStats.freezeTextureEnableValues[i]) && (i == Managers.playerManager.freezeStats.freezeTextureEnableValues.Length - 1 || curValue < Managers.playerManager.freezeStats.freezeTextureEnableValues[i + 1]))
                {
                    if (i == Managers.playerManager.freezeStats.curFreezeTextureIndex)
                    {
                        return false;
                    }
                    else
                    {
                        Managers.playerManager.freezeStats.curFreezeTextureIndex = i;
                        return true;
                    }
                }
            }
        }
        else
        {
            // Outside winter the index is reset to 0 but false is returned, so UpdateFreezeTexture
            // does not reapply textures.
            Managers.playerManager.freezeStats.curFreezeTextureIndex = 0;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Runs the band check first, so the stored index updates even when a renderer is missing.
    /// Textures are set through Renderer.material, which gives this renderer its own material
    /// instance rather than changing the shared one.
    /// </summary>
    public void UpdateFreezeTexture()
    {
        SkinnedMeshRenderer smr = GetComponentInChildren<SkinnedMeshRenderer>();
        MeshRenderer mr = Managers.playerManager.playerMove.wingsObj.GetComponent<MeshRenderer>();
        if (CheckFreezeTextureIndex() && smr != null && mr != null)
        {
            smr.material.SetTexture("_DecalTex", Managers.playerManager.freezeStats.freezeBodyTextures[Managers.playerManager.freezeStats.curFreezeTextureIndex]);
            mr.material.SetTexture("_DecalTex", Managers.playerManager.freezeStats.freezeWingsTextures[Managers.playerManager.freezeStats.curFreezeTextureIndex]);
        }
    }

    /// <summary>
    /// Ticks every 0.1 s of scaled time for the component's lifetime. Each cooldown gains 0.1 per
    /// awake tick, so an interval of 5 takes about 50 ticks; float rounding can add one more tick.
    /// Texture refresh is gated on the winter scene name, while freeze changes are gated on
    /// curSeason.
    /// </summary>
    IEnumerator BodyState()
    {
        while (true)
        {
            if(Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int)SeasonManager.Season.WINTER])
            {
                UpdateFreezeTexture();
            }

            if (!Managers.playerManager.sleeping)
            {
                if(hungryIncCooldown >= Managers.playerManager.hungryIncInterval)
                {
                    hungryIncCooldown = 0;
                    if (Managers.playerManager.curHungry > 0)
                    {
                        Managers.playerManager.curHungry = Mathf.Clamp(Managers.playerManager.curHungry - Managers.playerManager.hungryIncValue, 0, Managers.playerManager.maxHungry);
                        Managers.windowManager.windowGame.HungryBarUpdate();
                    }
                    else
                    {
                        // At zero hunger, each hunger interval costs healthLostValue health
                        // without a hit animation.
                        Damage(Managers.playerManager.healthLostValue, false);
                    }
                }
                else
                {
                    hungryIncCooldown += 0.1f;
                }

                if(sleepIncCooldown >= Managers.playerManager.sleepIncInterval)
                {
                    sleepIncCooldown = 0;
                    if (Managers.playerManager.curSleep > 0)
                    {
                        Managers.playerManager.curSleep -= Managers.playerManager.sleepIncValue;
                        if (Managers.playerManager.curSleep < 0)
                        {
                            Managers.playerManager.curSleep = 0;
                        }
                    }
                    else if (Managers.playerManager.playerMove.hitGround && !Managers.playerManager.actionPause)
                    {
                        SleepButton();
                    }
                    Managers.windowManager.windowGame.SleepBarUpdate();
                }
                else
                {
                    sleepIncCooldown += 0.1f;
                }

                
                if(drinkWaterCooldown < Managers.playerManager.drinkWaterInterval)
                {
                    drinkWaterCooldown += 0.1f;
                }
                else
                {
                    Managers.playerManager.thirsty = true;
                }

                

                if(Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
                {
                    if (!Managers.playerManager.insideHouse)
                    {
                        // Outdoors in winter, each freeze interval adds freezeIncValue plus
                        // freezeResist to curFreeze, clamped to [0, maxFreeze]. Damage is dealt
                        // whenever curFreeze is at or below 0 after that step.
                        if (freezeIncCooldown >= Managers.playerManager.freezeStats.freezeIncInterval)
                        {
                            freezeIncCooldown = 0;
                            Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze + Managers.playerManager.freezeStats.freezeIncValue + Managers.playerManager.freezeResist, 0, Managers.playerManager.freezeStats.maxFreeze);
                            Managers.windowManager.windowGame.FreezeBarUpdate(0.5f, false);
                            if(Managers.playerManager.freezeStats.curFreeze <= 0)
                            {
                                Damage(Managers.playerManager.freezeStats.healthLostValue, false);
                            }
                            UpdateFreezeTexture();
                        }
                        else
                        {
                            freezeIncCooldown += 0.1f;
                        }
                    }
                    else
                    {
                        // Indoors in winter, warmth recovers by warmIncValue on every 0.1 s tick,
                        // not once per interval.
                        UpdateFreezeTexture();
                        Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze + Managers.playerManager.freezeStats.warmIncValue, 0, Managers.playerManager.freezeStats.maxFreeze);
                        Managers.windowManager.windowGame.FreezeBarUpdate(0);
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Starts a TAKE_WIFE pause; when it ends, ActionPause destroys the wife object and enters the
    /// house. playerManager.house must already be set, because its houseId is read here. The
    /// familyHouseId and quest event are recorded immediately rather than when the pause ends.
    /// </summary>
    public void FamilyCreateButton()
    {
        if (!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            StartPause(PlayerManager.ActionPauseType.TAKE_WIFE);
            _animator.SetBool("horIdle", false);
            _animator.SetBool("move", false);
            _animator.SetBool("horMove", false);
            _animator.SetBool("fly", false);
            _animator.SetBool("idle", true);
            Managers.playerManager.haveWife = true;
            Managers.playerManager.familyHouseId = Managers.playerManager.house.houseId;
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.HAVE_WIFE, 0, 0);
            Managers.windowManager.specialButton.SetActive(false);

            Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.TAKE_WIFE, false);
        }
    }

    /// <summary>
    /// Needs the house stock ratio to reach foodForChild, no child stage yet, no active pause and
    /// ground contact. For example, with curFood 60, maxFood 100 and foodForChild 0.5, the ratio
    /// 0.6 passes and (int)(100 * 0.5) = 50 is taken, leaving 10.
    /// </summary>
    public void ChildCreateButton()
    {
        if((float)Managers.playerManager.house.curFood / (float)Managers.playerManager.house.maxFood >= Managers.playerManager.foodForChild && Managers.childManager.childStage == 0 && !Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            Managers.playerManager.house.curFood -= (int)((float)Managers.playerManager.house.maxFood * Managers.playerManager.foodForChild);
            Managers.childManager.AddStageProgress(1, false);
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.HAVE_CHILD, 0, 0);
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FAMILY_CREATED, null, null);
            StartPause(PlayerManager.ActionPauseType.TAKE_CHILD);
            Managers.windowManager.specialButton.SetActive(false);
            Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.TAKE_CHILD, false);
        }
    }

    /// <summary>
    /// Resets thirst, starts a DRINKING pause, and reports both WATER_DRINKED and a FOOD_EATED
    /// event with zero arguments. In the winter scene, freezeForDrink is added to curFreeze. Hunger
    /// gains a truncated share of maxHungry: 0.1 of 100 gives 10, clamped at the maximum.
    /// </summary>
    public void DrinkingButton()
    {
        if(!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.WATER_DRINKED, 0, 0);
            Managers.playerManager.ExpGain(Managers.playerManager.expForDrink);
            Managers.windowManager.windowGame.EXPBarUpdate();
            StartPause(PlayerManager.ActionPauseType.DRINKING);
            _animator.SetBool("drink", true);
            drinkWaterCooldown = 0;
            Managers.playerManager.thirsty = false;
            Managers.windowManager.specialButton.SetActive(false);
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.FOOD_EATED, 0, 0);
            if(Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int)SeasonManager.Season.WINTER])
            {
                Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze + Managers.playerManager.freezeStats.freezeForDrink, 0, Managers.playerManager.freezeStats.maxFreeze);
            }
            Managers.playerManager.curHungry = Mathf.Clamp(Managers.playerManager.curHungry + (int)(Managers.playerManager.drinkWaterSatietyPercent * Managers.playerManager.maxHungry), 0, Managers.playerManager.maxHungry);
            Managers.windowManager.windowGame.HungryBarUpdate();
        }
    }

    /// <summary>
    /// Starts a DIGGING pause, whose length ActionPause takes from diggingSpeed, counts the dig,
    /// and deactivates the heap. The dig animation and particles are stopped by ActionPause's
    /// cleanup. In the winter scene, freezeForDigging is added to curFreeze.
    /// </summary>
    public void SnowHeapButton()
    {
        if(!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround && snowHeap != null)
        {
            StartPause(PlayerManager.ActionPauseType.DIGGING);
            _animator.SetBool("dig", true);
            Managers.itemManager.curDigged++;
            snowHeap.Deactivate();
            Managers.soundManager.PlayAudioClip(SoundIndex.DIGGING);
            diggingParticle.Play();
            Managers.windowManager.specialButton.SetActive(false);
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.DIGGED, null, null);
            if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[(int)SeasonManager.Season.WINTER])
            {
                Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze + Managers.playerManager.freezeStats.freezeForDigging, 0, Managers.playerManager.freezeStats.maxFreeze);
            }
        }
    }

}
