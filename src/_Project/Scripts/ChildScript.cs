/*
 * Runs a companion creature as a state machine over Unity's NavMesh. The current state lives in
 * the shared child manager. ChangeState stops the running state coroutine, undoes the old state's
 * parenting or animator flags, and starts the coroutine for the new state. Each state coroutine
 * polls, mostly every 0.1 s, loops only while the shared state still matches its own, and hands
 * off by calling ChangeState itself. Moves onto the player's back, out of it, or into hiding go
 * through Disappearing, which shrinks the model, switches state and grows it back. Trigger
 * callbacks show or hide the eat and drink buttons, and the eat, attack and drink states update
 * the needs script, the player's item lists and enemy health.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
public class ChildScript : MonoBehaviour
{
    /// <summary>
    /// Top agent speed while wandering near a still player; Idle also divides the velocity by it to
    /// get the animator's 0..1 "speed".
    /// </summary>
    public float idleSpeed = 2f;
    /// <summary>
    /// Top agent speed while following, chasing a target or walking to food, and the divisor for
    /// their animation speed.
    /// </summary>
    public float followSpeed = 8f;
    /// <summary>
    /// Seconds of attacking with no fresh PlayerAttack call before Attack gives up; at 0.1 s per
    /// tick, 4 means about 40 ticks.
    /// </summary>
    public float aggressionOffInterval = 4f;
    /// <summary>
    /// Seconds between strikes; attackCooldown climbs by 0.1 per tick until it reaches this value.
    /// </summary>
    public float attackInterval = 1.5f;
    /// <summary>
    /// While attacking it also serves as the agent's stopping distance, and a strike lands within
    /// it plus 0.4.
    /// </summary>
    public float attackRange = 3f;
    [SerializeField]
    NavMeshAgent _navAgent;
    [SerializeField]
    Animator _animator;
    [SerializeField]
    SkinnedMeshRenderer _mesh;

    /// <summary>
    /// A path buffer reused by every CalculatePath/SetPath pair, so no new path is allocated on
    /// each tick.
    /// </summary>
    NavMeshPath tempPath;
    /// <summary>
    /// The coroutine of the current state, which ChangeState stops before starting the next one.
    /// Disappearing, TargetLook and the release run are never stored here, so they outlive a state
    /// switch.
    /// </summary>
    Coroutine currentCor;

    [SerializeField]
    GameObject nestPosObj;
    [SerializeField]
    GameObject backPosObj;

    /// <summary>
    /// The enemy that Attack chases and damages; PlayerAttack sets it.
    /// </summary>
    public AIScript curPlayerTarget;
    /// <summary>
    /// Seconds since the last PlayerAttack call while attacking. PlayerAttack resets it, and
    /// reaching aggressionOffInterval ends the attack.
    /// </summary>
    public float aggressionCooldown;
    float attackCooldown;
    /// <summary>
    /// True while a Disappearing run is in progress. A nested Disappearing call sees it and only
    /// switches state, so the two runs never fight over the scale.
    /// </summary>
    bool disappearingEnabled;

    /// <summary>
    /// The food the eat state works on: the player's picked item by default, or curFood when eating
    /// starts from following or idle.
    /// </summary>
    ItemScript item;
    /// <summary>
    /// The food to walk to when eating starts from FOLLOWING or IDLE.
    /// </summary>
    public ItemScript curFood;

    /// <summary>
    /// The value lives in Managers.childManager.state. ChangeState starts a coroutine for every
    /// value except DISAPPEARING, so entering DISAPPEARING only stores the state.
    /// </summary>
    public enum ChildState
    {
        FOLLOWING = 0,
        BACK_SITTING,
        NEST_SITTING,
        IDLE,
        DISABLED,
        SUMMON,
        RELEASE,
        DISAPPEARING,
        EAT,
        ATTACK,
        DRINK
    }
    void Start()
    {
        // The buffer must exist before any state coroutine calls CalculatePath into it.
        tempPath = new NavMeshPath();
    }

    /// <summary>
    /// The SUMMON step. It moves under the player's parent and onto the navmesh point 2 units left
    /// of and 4 ahead of the player. If no navmesh lies within 4 units, it goes back to fail_state
    /// through Disappearing. It ends at once, and the untracked Disappearing run carries on.
    /// </summary>
    IEnumerator Spawning(ChildState success_state, ChildState fail_state)
    {
        transform.parent = Managers.playerManager.playerScript.transform.parent;
        Vector3 position = Managers.playerManager.playerScript.transform.position - Managers.playerManager.playerScript.transform.right * 2.0f + Managers.playerManager.playerScript.transform.forward * 4.0f;

        NavMeshHit hit;

        if (NavMesh.SamplePosition(position, out hit, 4.0f, NavMesh.AllAreas))
        {
            transform.position = hit.position;
            StartCoroutine(Disappearing(success_state));
        }
        else
        {
            StartCoroutine(Disappearing(fail_state));
        }
        yield break;
    }

    /// <summary>
    /// Wanders around a player who is standing still and switches to FOLLOWING as soon as the
    /// player moves.
    /// </summary>
    IEnumerator Idle()
    {
        _navAgent.enabled = true;
        float maxWaitTime = 6f;
        float randomWaitTime = UnityEngine.Random.Range(0.5f, 3.5f);
        // Starts halfway to the wander threshold of maxWaitTime plus randomWaitTime. With 0.1
        // added per 0.1 s tick, the first wander comes after about 3 s once the agent has arrived;
        // later wanders wait about 6.5 to 7.5 s.
        float elapsedTime = maxWaitTime / 2f + randomWaitTime;
        float currentScale;

        NavMeshHit hit;
        while (Managers.childManager.state == ChildState.IDLE)
        {
            if (Managers.playerManager.playerMove.isMoved)
            {
                ChangeState(ChildState.FOLLOWING);
                yield break;
            }
            // Slows down near the goal: t is stoppingDistance over remainingDistance, and Lerp
            // clamps t to 0..1. With stopping 2 and remaining 8, t is 0.25, so speed = 2 + (1 - 2)
            // * 0.25 = 1.75.
            _navAgent.speed = Mathf.Lerp(idleSpeed, 1f, _navAgent.stoppingDistance / _navAgent.remainingDistance);
            // Shrinks the animation rate as the child grows past its stage's starting scale. For
            // example, curScale 1.3 against a stage start of 1.0 gives 0.7, which is then clamped
            // to 0..1.
            currentScale = 1f - (Managers.childManager.curScale - Managers.childManager.startStageScale[Managers.childManager.childStage - 1]);
            _animator.SetFloat("speed", Mathf.Abs(_navAgent.velocity.magnitude / idleSpeed * Mathf.Clamp(currentScale, 0f, 1f)));
            if (elapsedTime >= (maxWaitTime + randomWaitTime) && _navAgent.remainingDistance <= _navAgent.stoppingDistance + 0.1f)
            {
                // Picks a point 7 units from the player in a random flat direction. It retries
                // every frame until a point lies within 4 units of the navmesh and at least 4
                // units from the child's own position, so each wander is a real move.
                do
                {
                    yield return null;
                    Managers.helpVector2 = UnityEngine.Random.insideUnitCircle.normalized * 7;
                    Managers.helpVector3.x = Managers.playerManager.playerScript.transform.position.x + Managers.helpVector2.x;
                    Managers.helpVector3.z = Managers.playerManager.playerScript.transform.position.z + Managers.helpVector2.y;
                    Managers.helpVector3.y = Managers.playerManager.playerScript.transform.position.y;
                }
                while (!NavMesh.SamplePosition(Managers.helpVector3, out hit, 4f, NavMesh.AllAreas) || Vector3.Distance(transform.position, hit.position) < 4f);
                randomWaitTime = UnityEngine.Random.Range(0.5f, 1.5f);
                elapsedTime = 0f;
                _navAgent.CalculatePath(hit.position, tempPath);
                // CalculatePath can leave the agent pending, so the loop waits a frame at a time
                // before handing over the finished path.
                while (_navAgent.pathPending)
                    yield return null;
                _navAgent.SetPath(tempPath);
            }
            if (elapsedTime < (maxWaitTime + randomWaitTime))
            {
                elapsedTime += 0.1f;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Keeps pathing to the spot 2 units left of and 4 ahead of the player every 0.1 s. It drops to
    /// IDLE when the player stops. With no navmesh near that spot, it shrinks onto the player's
    /// back.
    /// </summary>
    IEnumerator Following()
    {
        _navAgent.enabled = true;
        _navAgent.speed = followSpeed;
        Vector3 destination;
        NavMeshHit hit;
        float currentScale;
        while (Managers.childManager.state == ChildState.FOLLOWING)
        {
            // A stalled agent gets zero speed and animation, so it doesn't slide or play a walking
            // animation on the spot.
            if (_navAgent.velocity.magnitude == 0f)
            {
                _navAgent.speed = 0f;
                _animator.SetFloat("speed", 0f);
            }
            destination = (Managers.playerManager.playerScript.transform.position - Managers.playerManager.playerScript.transform.right * 2.0f + Managers.playerManager.playerScript.transform.forward * 4.0f);
            if (NavMesh.SamplePosition(destination, out hit, 4f, NavMesh.AllAreas))
            {
                _navAgent.CalculatePath(hit.position, tempPath);
                while (_navAgent.pathPending)
                    yield return null;
                _navAgent.SetPath(tempPath);
                // The path is set before this check, so the child still heads to the side spot
                // after it switches to idle.
                if (!Managers.playerManager.playerMove.isMoved)
                {
                    ChangeState(ChildState.IDLE);
                    yield break;
                }
                else
                {
                    // Same easing as in Idle but toward 0. With followSpeed 8, stopping 2 and
                    // remaining 8, speed is 6.
                    _navAgent.speed = Mathf.Lerp(followSpeed, 0f, _navAgent.stoppingDistance / _navAgent.remainingDistance);
                    currentScale = 1f - (Managers.childManager.curScale - Managers.childManager.startStageScale[Managers.childManager.childStage - 1]);
                    _animator.SetFloat("speed", Mathf.Abs(_navAgent.velocity.magnitude / followSpeed * Mathf.Clamp(currentScale, 0f, 1f)));
                }
            }
            else
            {
                // The icon that tracks the child over the world is hidden while it rides on the
                // back.
                if (Managers.windowManager.windowGame.childIconBillboard != null)
                {
                    Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
                }
                StartCoroutine(Disappearing(ChildState.BACK_SITTING));
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Chases curPlayerTarget and strikes when in range. It ends when the target's health reaches 0
    /// or no new PlayerAttack arrives within aggressionOffInterval, and returns to FOLLOWING.
    /// </summary>
    IEnumerator Attack()
    {
        // Facing runs as a separate, untracked coroutine every frame. It ends when the state
        // leaves ATTACK.
        StartCoroutine(TargetLook());
        // Saved so the usual stopping distance can be restored on the normal exit. Any other exit
        // from ATTACK leaves attackRange in place.
        float tempStoppingDist = _navAgent.stoppingDistance;
        _navAgent.stoppingDistance = attackRange;
        while (Managers.childManager.state == ChildState.ATTACK)
        {
            if (curPlayerTarget.curHealth <= 0 || aggressionCooldown >= aggressionOffInterval)
            {
                aggressionCooldown = 0f;
                ChangeState(ChildState.FOLLOWING);
                _navAgent.stoppingDistance = tempStoppingDist;
                yield break;
            }
            _navAgent.CalculatePath(curPlayerTarget.transform.position, tempPath);
            while (_navAgent.pathPending)
                yield return null;
            _navAgent.SetPath(tempPath);
            // The extra 0.4 gives the stop check some slack above the stopping distance, where the
            // agent usually halts.
            if (_navAgent.remainingDistance <= (attackRange + 0.4f))
            {
                _navAgent.speed = 0f;
                _animator.SetFloat("speed", 0f);

                if (attackCooldown >= attackInterval)
                {
                    attackCooldown = 0f;
                    _animator.SetTrigger("Attack");
                    // Damage is scaled by growth and cut down to an int. Attack power 10 at
                    // curScale 1.25 gives 12.
                    curPlayerTarget.Damage((int)(Managers.childManager.childAttackPower * Managers.childManager.curScale));
                    Managers.windowManager.windowGame.EnemyBarUpdate();
                }
            }
            else
            {
                _navAgent.speed = Mathf.Lerp(followSpeed, 0f, _navAgent.stoppingDistance / _navAgent.remainingDistance);
                float currentScale = 1f - (Managers.childManager.curScale - Managers.childManager.startStageScale[Managers.childManager.childStage - 1]);
                _animator.SetFloat("speed", Mathf.Abs(_navAgent.velocity.magnitude / followSpeed * Mathf.Clamp(currentScale, 0f, 1f)));
            }
            // Both timers count up in 0.1 s ticks to match the wait at the end of the loop.
            // aggressionCooldown keeps counting only until it passes the interval.
            if (attackCooldown < attackInterval)
            {
                attackCooldown += 0.1f;
            }
            if (aggressionCooldown <= aggressionOffInterval)
            {
                aggressionCooldown += 0.1f;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Turns to face the target once in range, using the child's own height for the look point, so
    /// it rotates only around the vertical axis.
    /// </summary>
    IEnumerator TargetLook()
    {
        while (Managers.childManager.state == ChildState.ATTACK)
        {
            if (_navAgent.remainingDistance <= (attackRange + 0.4f))
            {
                Managers.helpVector3.x = curPlayerTarget.transform.position.x;
                Managers.helpVector3.y = transform.position.y;
                Managers.helpVector3.z = curPlayerTarget.transform.position.z;
                transform.LookAt(Managers.helpVector3);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Called when the player hits an enemy. The target and the aggression timer update even
    /// mid-attack, which keeps an attack going. Only a following or idle child switches into
    /// ATTACK.
    /// </summary>
    public void PlayerAttack(AIScript aiScript)
    {
        curPlayerTarget = aiScript;
        aggressionCooldown = 0f;
        if (Managers.childManager.state == ChildState.FOLLOWING || Managers.childManager.state == ChildState.IDLE)
        {
            ChangeState(ChildState.ATTACK);
        }
    }

    /// <summary>
    /// Rides parented to the back anchor with the agent off. Once the side spot ahead of the player
    /// has had navmesh for 1.5 s in a row (15 ticks), it unparents and summons itself back to the
    /// ground.
    /// </summary>
    IEnumerator BackSitting()
    {
        _navAgent.enabled = false;
        float elapsedTime = 0f;
        float sittingDelay = 1.5f;
        transform.parent = backPosObj.transform;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        _animator.SetBool("backSitting", true);
        NavMeshHit hit;
        Vector3 position;
        while (Managers.childManager.state == ChildState.BACK_SITTING)
        {
            position = Managers.playerManager.playerScript.transform.position - Managers.playerManager.playerScript.transform.right * 2.0f + Managers.playerManager.playerScript.transform.forward * 4.0f;
            if (NavMesh.SamplePosition(position, out hit, 4f, NavMesh.AllAreas))
            {
                if (elapsedTime >= sittingDelay)
                {
                    elapsedTime = 0f;
                    transform.parent = Managers.playerManager.playerScript.transform.parent;
                    StartCoroutine(Disappearing(ChildState.SUMMON));
                    yield break;
                }
                else
                {
                    elapsedTime += 0.1f;
                }
            }
            else
            {
                // Any tick without navmesh restarts the 1.5 s count, so the child doesn't drop off
                // during a short patch of valid ground.
                elapsedTime = 0f;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Parks at the nest anchor with every animation flag cleared and the agent off. It switches to
    /// DISABLED once the player is no longer inside the house.
    /// </summary>
    IEnumerator NestSitting()
    {
        _navAgent.enabled = false;
        _animator.SetFloat("speed", 0f);
        _animator.SetBool("eat", false);
        _animator.SetBool("drink", false);
        _animator.SetBool("backSitting", false);
        transform.position = nestPosObj.transform.position;
        transform.rotation = nestPosObj.transform.rotation;
        while (Managers.childManager.state == ChildState.NEST_SITTING)
        {
            if (!Managers.playerManager.insideHouse)
            {
                ChangeState(ChildState.DISABLED);
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// With true, it hides the child by turning off the mesh, animator and agent. With false, it
    /// shows the mesh and animator again. It clears the animation flags either way and ends at
    /// once.
    /// </summary>
    IEnumerator Disabled(bool activate = true)
    {
        _animator.SetFloat("speed", 0f);
        _animator.SetBool("eat", false);
        _animator.SetBool("drink", false);
        _animator.SetBool("backSitting", false);
        if (activate)
        {
            _mesh.enabled = false;
            _animator.enabled = false;
            _navAgent.enabled = false;
        }
        else
        {
            _animator.enabled = true;
            _mesh.enabled = true;
        }
        yield break;
    }

    /// <summary>
    /// Shrinks the model to nothing in about 10 steps of 0.01 s, switches to next_state at zero
    /// size, then grows it back in the same steps. A 1.0 scale regrowing to a curScale of 1.5 takes
    /// 15 steps. The child buttons stay off until the growth ends.
    /// </summary>
    IEnumerator Disappearing(ChildState next_state)
    {

        // Another run is already animating. Switching state directly lets the outer run finish the
        // growth, for example BackSitting to SUMMON to Spawning to FOLLOWING.
        if (disappearingEnabled)
        {
            ChangeState(next_state);
            yield break;
        }
        Managers.playerManager.playerScript.childButtonsEnable = false;
        if (!Managers.playerManager.playerScript.childButtonsEnable && Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.CHILD_EAT)
        {
            Managers.windowManager.specialButton.SetActive(false);
        }
        disappearingEnabled = true;
        float dimeension = transform.localScale.x;
        float lossPerStep = dimeension / 10f;

        // A hidden child, such as one summoned out of DISABLED, skips the shrink and appears
        // straight from zero.
        if (_mesh.enabled)
        {
            while (dimeension > 0f)
            {
                dimeension -= lossPerStep;
                if (dimeension < 0)
                {
                    dimeension = 0f;
                }
                Managers.helpVector3.x = dimeension;
                Managers.helpVector3.y = dimeension;
                Managers.helpVector3.z = dimeension;
                transform.localScale = Managers.helpVector3;
                yield return new WaitForSeconds(0.01f);
            }
        }

        // Turned back on before the state change, so a summoned child becomes visible. For
        // DISABLED, the Disabled coroutine started inside ChangeState hides them again at once.
        _animator.enabled = true;
        _mesh.enabled = true;
        ChangeState(next_state);
        dimeension = 0f;
        float desiredScale;
        // The back anchor has its own scale, and every other state grows back to the current
        // growth scale.
        if (next_state == ChildState.BACK_SITTING)
        {
            desiredScale = Managers.childManager.childBackSittingScale;
        }
        else
        {
            desiredScale = Managers.childManager.curScale;
        }
        while (dimeension < desiredScale)
        {
            // The 0.05 floor makes the first regrowth step visible even when lossPerStep is tiny.
            dimeension = Mathf.Clamp((dimeension + lossPerStep), 0.05f, desiredScale);
            transform.localScale = Vector3.one * dimeension;
            yield return new WaitForSeconds(0.01f);
        }
        Managers.playerManager.playerScript.childButtonsEnable = true;
        Managers.playerManager.playerScript.UpdateButtons();
        disappearingEnabled = false;
    }

    /// <summary>
    /// Eats a food and returns to prev_state. Coming from following or idle, it first walks to
    /// curFood. It gives up if the player has picked that food up and the food has respawned. It
    /// reports the food type to the needs script and removes the item from the player's lists once
    /// the item's mesh turns off.
    /// </summary>
    IEnumerator Eating(ChildState prev_state)
    {
        item = Managers.playerManager.playerScript.pickedItem;
        if ((prev_state == ChildState.FOLLOWING || prev_state == ChildState.IDLE))
        {
            item = curFood;
            if (item == Managers.playerManager.playerScript.pickedItem && Managers.playerManager.playerScript.picked && item.respawned)
            {
                ChangeState(prev_state);
                yield break;
            }
            NavMeshHit hit;
            if (NavMesh.SamplePosition(item.transform.position, out hit, 4f, NavMesh.AllAreas))
            {
                // A stopping distance of 0.1 brings the child right onto the food; every exit from
                // the walk sets it to 2.
                _navAgent.stoppingDistance = 0.1f;
                _navAgent.CalculatePath(hit.position, tempPath);
                while (_navAgent.pathPending)
                    yield return null;
                _navAgent.SetPath(tempPath);
                // hasPath drops when the agent reaches the food, which ends the walk.
                while (_navAgent.hasPath)
                {
                    if (item == Managers.playerManager.playerScript.pickedItem && Managers.playerManager.playerScript.picked && item.respawned)
                    {
                        _navAgent.stoppingDistance = 2f;
                        ChangeState(prev_state);
                        yield break;
                    }
                    _navAgent.speed = Mathf.Lerp(followSpeed, 0f, _navAgent.stoppingDistance / _navAgent.remainingDistance);
                    float currentScale = 1f - (Managers.childManager.curScale - Managers.childManager.startStageScale[Managers.childManager.childStage - 1]);
                    _animator.SetFloat("speed", Mathf.Abs(_navAgent.velocity.magnitude / followSpeed * Mathf.Clamp(currentScale, 0f, 1f)));
                    yield return new WaitForSeconds(0.1f);
                }
                _navAgent.stoppingDistance = 2f;
            }
        }
        // BAD_FOOD and non-food items are never eaten; in that case the state just returns to
        // prev_state.
        if ((Managers.playerManager.playerScript.picked && Managers.childManager.childStage >= ChildNeedsScript.ChildStage.CHILD && Managers.playerManager.playerScript.picked || item == curFood) && item != null && item.isFood && item.itemId != ItemScript.ItemResource.BAD_FOOD)
        {
            // Only corn, berry and mushroom count toward a need; other foods are eaten without a
            // report.
            switch (item.itemId)
            {
                case ItemScript.ItemResource.CORN:
                    Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.EAT_ACORN);
                    break;
                case ItemScript.ItemResource.BERRY:
                    Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.EAT_BERRY);
                    break;
                case ItemScript.ItemResource.MUSHROOM:
                    Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.EAT_MUSHROOM);
                    break;
            }
            item.ChildPick();
            item.Respawn(true);
            _animator.SetBool("eat", true);
            // The eat animation plays until the item's mesh turns off.
            while (item._mesh.enabled)
            {
                // If the state changed during the meal, the item is still consumed and removed
                // from the player's lists. The coroutine stops without ChangeState, because the
                // new state is already running.
                if (Managers.childManager.state != ChildState.EAT)
                {
                    item.ChildPick();
                    item.Respawn(true);
                    if (item == Managers.playerManager.playerScript.pickedItem)
                    {
                        Managers.playerManager.playerScript.picked = false;
                        Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[0];
                    }
                    if (Managers.playerManager.playerScript.foods.Contains(item.gameObject))
                    {
                        Managers.playerManager.playerScript.foods.Remove(item.gameObject);
                    }
                    if (Managers.playerManager.playerScript.items.Contains(item.gameObject))
                    {
                        Managers.playerManager.playerScript.items.Remove(item.gameObject);
                    }
                    Managers.playerManager.playerScript.UpdateButtons();
                    yield break;
                }
                yield return new WaitForSeconds(0.1f);
            }
            _animator.SetBool("eat", false);
            // What the player carries stays carried when the child ate another food.
            if (item == Managers.playerManager.playerScript.pickedItem)
            {
                Managers.playerManager.playerScript.picked = false;
                Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[0];
            }
            if (Managers.playerManager.playerScript.foods.Contains(item.gameObject))
            {
                Managers.playerManager.playerScript.foods.Remove(item.gameObject);
            }
            if (Managers.playerManager.playerScript.items.Contains(item.gameObject))
            {
                Managers.playerManager.playerScript.items.Remove(item.gameObject);
            }
            Managers.playerManager.playerScript.UpdateButtons();
        }
        // Always goes back to the state eating was entered from, which ChangeState passed in as
        // lastState.
        ChangeState(prev_state);
    }

    /// <summary>
    /// Ignores a request for the current state, so a running state coroutine isn't restarted. The
    /// argument is not used.
    /// </summary>
    public void ChangeState(ChildState new_state, System.Object arg = null)
    {
        if (Managers.childManager.state == new_state)
        {
            return;
        }
        if (currentCor != null)
        {
            StopCoroutine(currentCor);
        }
        // Leaving DISABLED for anything but SUMMON shows the mesh and animator at once. A summon
        // leaves them hidden so Disappearing can grow the child in from nothing.
        if (Managers.childManager.state == ChildState.DISABLED && new_state != ChildState.SUMMON)
        {
            currentCor = StartCoroutine(Disabled(false));
        }

        // exiting last state
        switch (Managers.childManager.state)
        {
            case ChildState.FOLLOWING:
                _navAgent.speed = 0f;
                _animator.SetFloat("speed", 0f);
                break;

            case ChildState.BACK_SITTING:
                // Leaving the back puts the child back under the player's parent, in the world
                // rather than on the anchor.
                transform.parent = Managers.playerManager.playerScript.transform.parent;
                if (_animator.GetBool("backSitting"))
                {
                    _animator.SetBool("backSitting", false);
                }
                break;

            case ChildState.DISABLED:
                break;
            case ChildState.IDLE:
                break;

            case ChildState.NEST_SITTING:
                break;
        }

        // entering new state
        ChildState lastState = Managers.childManager.state;
        Managers.childManager.state = new_state;

        switch (Managers.childManager.state)
        {
            case ChildState.FOLLOWING:
                currentCor = StartCoroutine(Following());
                break;

            case ChildState.BACK_SITTING:
                currentCor = StartCoroutine(BackSitting());
                break;

            case ChildState.DISABLED:
                currentCor = StartCoroutine(Disabled(true));
                break;

            case ChildState.IDLE:
                currentCor = StartCoroutine(Idle());
                break;

            case ChildState.NEST_SITTING:
                currentCor = StartCoroutine(NestSitting());
                break;
            case ChildState.SUMMON:
                currentCor = StartCoroutine(Spawning(ChildState.FOLLOWING, ChildState.BACK_SITTING));
                break;
            case ChildState.RELEASE:
                // Left untracked, so the next ChangeState, the one to DISABLED made halfway
                // through, doesn't stop the shrink and growth.
                StartCoroutine(Disappearing(ChildState.DISABLED));
                break;
            case ChildState.EAT:
                currentCor = StartCoroutine(Eating(lastState));
                break;
            case ChildState.ATTACK:
                currentCor = StartCoroutine(Attack());
                break;
            case ChildState.DRINK:
                currentCor = StartCoroutine(Drink());
                break;
        }
    }

    /// <summary>
    /// Runs every physics step while a collider overlaps the child's trigger.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject == Managers.playerManager.playerScript.gameObject)
        {
            // The eat button appears only while the player is inside the house whose id matches
            // the family house id, the child is at the CHILD stage, and the player holds a good
            // food.
            if (Managers.childManager.childStage == ChildNeedsScript.ChildStage.CHILD && Managers.playerManager.playerScript.picked && Managers.playerManager.playerScript.pickedItem != null && Managers.playerManager.playerScript.pickedItem.isFood && Managers.playerManager.playerScript.pickedItem.itemId != ItemScript.ItemResource.BAD_FOOD && Managers.playerManager.insideHouse && Managers.playerManager.familyHouseId == Managers.playerManager.house.houseId)
            {
                Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[6]; //CHILD EAT
                Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.CHILD_EAT;
                Managers.windowManager.specialButton.SetActive(true);
            }
            else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.CHILD_EAT)
            {
                Managers.windowManager.specialButton.SetActive(false);
            }
        }

        //childDrinking
        WaterScript waterScript = other.gameObject.GetComponent<WaterScript>();
        if (waterScript != null)
        {
            if (Managers.childManager.needsScript.isChildThirst)
            {
                if (Managers.childManager.state == ChildState.FOLLOWING || Managers.childManager.state == ChildState.IDLE)
                {
                    Managers.windowManager.windowGame.curChildSpecialImage.sprite = Managers.windowManager.windowGame.childSpecialImages[1]; //CHILD DRINK
                    Managers.windowManager.childSpecialButtonState = WindowManager.ChildSpecialButtonState.CHILD_DRINK;
                    Managers.windowManager.childSpecialButton.gameObject.SetActive(true);
                    // Keeps the drink button shown for this step, skipping the hide below.
                    return;
                }
            }
            if (Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_DRINK)
            {
                Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the buttons when the player or water leaves the trigger, again only when they show
    /// this child's action.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Managers.playerManager.playerScript.gameObject && Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.CHILD_EAT)
        {
            Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
        }

        // childDrink
        WaterScript waterScript = other.gameObject.GetComponent<WaterScript>();
        if (waterScript != null && Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_DRINK)
        {
            Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Grows every axis by 0.001 every 0.2 s, about 0.005 per second, so going from 1.0 to 1.1
    /// takes 100 steps, about 20 s. It stops on reaching curScale and also while the child rides on
    /// the back.
    /// </summary>
    public IEnumerator Grow()
    {
        while (transform.localScale.x < Managers.childManager.curScale && Managers.childManager.state != ChildState.BACK_SITTING)
        {
            Managers.helpVector3.x = transform.localScale.x + 0.001f;
            Managers.helpVector3.y = transform.localScale.y + 0.001f;
            Managers.helpVector3.z = transform.localScale.z + 0.001f;
            transform.localScale = Managers.helpVector3;
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Drinks for 2 s in 20 ticks of 0.1 s with the agent off, then reports DRINK and returns to
    /// FOLLOWING. Following turns the agent back on. A child that isn't thirsty goes straight back
    /// to following.
    /// </summary>
    IEnumerator Drink()
    {
        if (!Managers.childManager.needsScript.isChildThirst)
        {
            if (Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_DRINK)
            {
                Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
            }
            ChangeState(ChildState.FOLLOWING);
            yield break;
        }
        float checkTime = 0.1f;
        float elapsedTime = 0f;
        float drinkTime = 2f;
        _animator.SetBool("drink", true);
        _navAgent.enabled = false;
        while (elapsedTime < drinkTime)
        {
            // A state change during the drink ends it with no progress reported.
            if (Managers.childManager.state != ChildState.DRINK)
            {
                _animator.SetBool("drink", false);
                yield break;
            }
            elapsedTime += checkTime;
            yield return new WaitForSeconds(0.1f);
        }
        _animator.SetBool("drink", false);
        Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.DRINK);
        // The state can have changed between the last tick and now, and a new state is not
        // overridden.
        if (Managers.childManager.state == ChildState.DRINK)
        {
            ChangeState(ChildState.FOLLOWING);
        }
    }
}
