/*
 * Drives one roaming creature through a cycle of hidden, spawning, patrolling, chasing, attacking
 * and dying, with one coroutine per state. Each state coroutine loops only while `state` still
 * equals its own value; to move on, it sets `state`, starts the next coroutine and breaks.
 * `CheckPath` runs for the object's whole life and sets the animator's move/idle/pursuit flags
 * each frame, and `Pursuit` reads back the "idle" flag to detect a stalled chase. Every loop waits
 * while the player is sleeping, so timers and cooldowns freeze then. `Damage` comes from outside
 * and can force a chase or start the death sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class AIScript : MonoBehaviour, IDamageable
{
    /// <summary>
    /// Animator trigger names; one is picked at random per attack, and "Attack" is used when the
    /// array is empty.
    /// </summary>
    [SerializeField] private string[] attackAnimations;
    private NavMeshAgent _navAgent;
    private Animator _animator;
    private SkinnedMeshRenderer _mesh;
    private BoxCollider _collider;
    /// <summary>
    /// One NavMeshPath reused for every path calculation, so each calculation replaces the previous
    /// result.
    /// </summary>
    private NavMeshPath tempPath;

    public float spawnRadius = 150f;
    /// <summary>
    /// The creature engages when the player comes within aggressionOnRange; the chase ends when the
    /// player is farther than aggressionOffRange from posSaved, the spot where the chase began.
    /// </summary>
    public float aggressionOnRange = 25f;
    public float aggressionOffRange = 45f;
    /// <summary>
    /// aggressionOffInterval is roughly how many seconds a chasing creature may stand idle before
    /// giving up; aggressionOnInterval is roughly how many seconds must pass after giving up before
    /// it can engage again.
    /// </summary>
    public float aggressionOffInterval = 5f;
    public float aggressionOnInterval = 12f;
    public float repathPause = 8f;
    public bool destroyWayPointsObj = true;

    public float attackInterval = 3f;
    public float attackRange = 3f;

    public int maxHealth = 100;
    public int curHealth = 100;
    public int attackDamage = 5;

    public float walkSpeed = 3f;
    public float pursuitSpeed = 6f;

    public float respawnInterval = 15f;
    public float dieInterval = 3f;

    private AIState state;

    public AIid AIid = AIid.SQUIRREL;
    public int expGain = 15;

    private bool walkingPaused = false;

    /// <summary>
    /// Shared by two counters: the idle timer in Pursuit and the re-engage timer in Walking. Every
    /// state change resets it to 0.
    /// </summary>
    public float aggressionCooldown = 0f;

    public bool aggressive;
    [HideInInspector]
    public bool aggressionEnable;
    [HideInInspector]
    public bool aggressionPause;

    private float repathCooldown;

    [SerializeField]
    private GameObject wayPointsParentObj;
    /// <summary>
    /// Patrol points snapped to the NavMesh, with a parallel flag array. A true flag makes the
    /// creature wait repathPause after that point is chosen as its target.
    /// </summary>
    private Vector3[] wayPoints;
    private bool[] wayPointsStatus;
    private int curWayPoint;
    private bool isReturningWay;

    private float attackCooldown = 0f;

    /// <summary>
    /// A random 0 to 0.1 seconds added to tick lengths so that many creatures do not all update on
    /// the same frame.
    /// </summary>
    private float offset;

    private Vector3 spawnCenter;

    /// <summary>
    /// Where aggression began or where the creature was hidden for distance. Disabled uses it as
    /// the respawn point, and Spawning uses it to resume patrol.
    /// </summary>
    private bool isPosSaved;
    private Vector3 posSaved;

    public enum AIState
    {
        WALKING,
        PURSUIT,
        ATTACK,
        DIE,
        SPAWNING,
        DISABLED
    }

    // Start is called before the first frame update
    void Start()
    {
        tempPath = new NavMeshPath();

        int wayPointCount = 0;

        // Waypoints come from the children of wayPointsParentObj. With no parent or no children, a
        // single waypoint is made at the creature's own position instead.
        if(wayPointsParentObj != null  && wayPointsParentObj.transform.childCount != 0)
            wayPointCount = wayPointsParentObj.transform.childCount;
        else
            wayPointCount = 1;

        wayPoints = new Vector3[wayPointCount];
        wayPointsStatus = new bool[wayPointCount];

        if (wayPointsParentObj != null && wayPointsParentObj.transform.childCount != 0)
        {
            for (int i = 0; i < wayPointCount; i++)
            {
                GameObject wayPointObj = wayPointsParentObj.transform.GetChild(i).gameObject;
                NavMeshHit hit;

                // Snaps each point to the NavMesh within 1 unit. If sampling fails, the raw
                // position is kept.
                if (NavMesh.SamplePosition(wayPointObj.transform.position, out hit, 1f, NavMesh.AllAreas))
                    wayPoints[i] = hit.position;
                else
                    wayPoints[i] = wayPointObj.transform.position;

                // Each child is expected to carry a WayPoint component, whose stopHere flag is
                // copied here.
                wayPointsStatus[i] = wayPointObj.GetComponent<WayPoint>().stopHere;
            }

            // The positions are already copied out, so the marker objects can go.
            if(destroyWayPointsObj)
                Destroy(wayPointsParentObj.gameObject);
        }
        else
        {
            NavMeshHit hit;

            if (NavMesh.SamplePosition(this.transform.position, out hit, 1f, NavMesh.AllAreas))
                wayPoints[0] = hit.position;
            else
                wayPoints[0] = this.transform.position;

            wayPointsStatus[0] = true;
        }

        spawnCenter = this.transform.position;

        _navAgent = GetComponent<NavMeshAgent>();
        _animator = GetComponent<Animator>();
        _mesh = GetComponentInChildren<SkinnedMeshRenderer>();
        _collider = GetComponent<BoxCollider>();

        // Starts hidden. The small nonzero pause makes Disabled pick a random waypoint as the
        // first spawn point.
        state = AIState.DISABLED;
        StartCoroutine(Disabled(0.01f));

        offset = Random.Range(0f, 0.1f);

        // Runs for the object's lifetime, alongside whichever state coroutine is active.
        StartCoroutine(CheckPath());
    }

    IEnumerator Walking()
    {
        aggressionEnable = false;

        _navAgent.speed = walkSpeed;

        // Ticks every 1+offset seconds. Counters gain 1+offset per tick, so they track elapsed
        // seconds.
        while (state == AIState.WALKING)
        {
            while (Managers.playerManager.sleeping)
                yield return null;

            float distance = Vector3.Distance(this.transform.position, Managers.playerManager.playerScript.transform.position);

            // Hides once the player is beyond spawnRadius. The current position is saved so the
            // creature can reappear here.
            if (distance > spawnRadius)
            {
                isPosSaved = true;
                posSaved = this.transform.position;
                state = AIState.DISABLED;
                StartCoroutine(Disabled());
                break;
            }

            // After a chase was abandoned, the re-engage timer climbs until it reaches
            // aggressionOnInterval. For example, with interval 12 and offset 0.05, that takes 12
            // ticks (12.6).
            if (aggressive && aggressionPause)
            {
                if (aggressionCooldown < aggressionOnInterval)
                    aggressionCooldown += 1 + offset;
                else
                    aggressionPause = false;
            }

            // The path is calculated before `state` changes, so the chase starts already heading
            // for the player.
            if (Managers.playerManager.beastAggressionEnabled 
                && aggressive 
                && distance <= aggressionOnRange && !aggressionPause)
            {
                Managers.windowManager.windowGame.Aggro();

                isPosSaved = true;
                posSaved = this.transform.position;

                _navAgent.CalculatePath(Managers.playerManager.playerScript.transform.position, tempPath);

                while (_navAgent.pathPending)
                    yield return null;

                _navAgent.SetPath(tempPath);

                state = AIState.PURSUIT;
                // With the default attackRange of 3, the agent stops 2.5 units away, inside attack
                // range.
                _navAgent.stoppingDistance = attackRange - 0.5f;
                StartCoroutine("Pursuit");

                break;
            }

            // Acts only once the current path has ended. CheckPath clears finished paths, which
            // makes hasPath false.
            if (!_navAgent.hasPath || _navAgent.remainingDistance <= (_navAgent.stoppingDistance + 0.5f))
            {
                if (walkingPaused)
                {
                    if(_navAgent.hasPath)
                        _navAgent.ResetPath();

                    // The wait ends when repathCooldown reaches repathPause + 10*offset. For
                    // example, with offset 0.05 the target is 8.5; eight ticks give 8.4 and nine
                    // give 9.45, so it takes nine ticks.
                    repathCooldown += 1 + offset;

                    if (repathCooldown >= repathPause + offset * 10)
                    {
                        walkingPaused = false;
                        repathCooldown = 0;
                    }
                }
                else
                {
                    if (wayPoints.Length != 0)
                    {
                        if(wayPoints.Length > 1)
                        {
                            _navAgent.CalculatePath(wayPoints[curWayPoint], tempPath);

                            while (_navAgent.pathPending)
                                yield return null;

                            _navAgent.SetPath(tempPath);

                            // The stop flag of the waypoint just chosen decides whether to wait
                            // after arriving there.
                            walkingPaused = wayPointsStatus[curWayPoint];

                            // The index bounces between the ends. With three points the targets go
                            // 0, 1, 2, 1, 0, 1 and so on, because each end flips direction before
                            // stepping.
                            if (curWayPoint == wayPoints.Length - 1)
                                isReturningWay = true;

                            if (curWayPoint == 0)
                                isReturningWay = false;

                            if (!isReturningWay)
                                curWayPoint++;
                            else
                                curWayPoint--;
                        }
                        else
                        {
                            _navAgent.CalculatePath(wayPoints[curWayPoint], tempPath);

                            while (_navAgent.pathPending)
                                yield return null;

                            _navAgent.SetPath(tempPath);
                        }
                    }
                }
            }

            // Attack readiness builds up during every state, so the first strike after reaching
            // the player can land at once.
            if(attackCooldown < attackInterval)
                attackCooldown += 1 + offset;

            yield return new WaitForSeconds(1 + offset);
        }
    }

    IEnumerator Pursuit()
    {
        // Ticks every 0.1+offset seconds, ten times faster than Walking.
        aggressionEnable = true;

        _navAgent.speed = pursuitSpeed;

        while (state == AIState.PURSUIT)
        {
            while (Managers.playerManager.sleeping)
                yield return null;

            // A leash measured from posSaved to the player, not from the creature. Giving up
            // restores full health and sets aggressionPause, which blocks re-engaging for a while.
            if(Vector3.Distance(posSaved, Managers.playerManager.playerScript.transform.position) > aggressionOffRange)
            {
                aggressionCooldown = 0;
                walkingPaused = false;
                aggressionEnable = false;
                aggressionPause = true;
                curHealth = maxHealth;
                _navAgent.ResetPath();
                state = AIState.WALKING;
                _navAgent.stoppingDistance = 0.1f;
                StartCoroutine("Walking");
                break;
            }

            // Attack and PlayerLook both run while the state is ATTACK; PlayerLook stops by itself
            // when the state changes.
            if(Vector3.Distance(this.transform.position, Managers.playerManager.playerScript.transform.position) <= attackRange)
            {
                state = AIState.ATTACK;
                StartCoroutine("Attack");
                StartCoroutine(PlayerLook());
                break;
            }

            _navAgent.CalculatePath(Managers.playerManager.playerScript.transform.position, tempPath);

            while (_navAgent.pathPending)
                yield return null;

            _navAgent.SetPath(tempPath);

            // If the player cannot be reached, a ray is cast down from the player's center. The
            // first hit that lies within 1 unit of the NavMesh becomes the target instead.
            if (_navAgent.hasPath == false)
            {
                var hits = Physics.RaycastAll(Managers.playerManager.playerScript.center.transform.position, Vector3.down);

                if (hits.Length > 0)
                {
                    for(int i = 0; i < hits.Length; i++)
                    {
                        NavMeshHit hit;

                        if (NavMesh.SamplePosition(hits[i].point, out hit, 1f, NavMesh.AllAreas))
                        {
                            _navAgent.CalculatePath(hit.position, tempPath);

                            while (_navAgent.pathPending)
                                yield return null;

                            _navAgent.SetPath(tempPath);

                            break;
                        }
                    }
                }
            }

            // CheckPath sets "idle" when the agent has no path or has arrived. Idle time adds up
            // by tick length, roughly seconds, and any movement resets it. With the default of 5,
            // the creature gives up after about 5 idle seconds.
            if (_animator.GetBool("idle"))
            {
                if (aggressionCooldown < aggressionOffInterval)
                    aggressionCooldown += 0.1f + offset;
            }
            else
                aggressionCooldown = 0;

            if(aggressionCooldown >= aggressionOffInterval)
            {
                aggressionCooldown = 0;
                walkingPaused = false;
                aggressionEnable = false;
                aggressionPause = true;
                curHealth = maxHealth;
                _navAgent.ResetPath();
                state = AIState.WALKING;
                _navAgent.stoppingDistance = 0.1f;
                StartCoroutine("Walking");
                break;
            }

            if (attackCooldown < attackInterval)
                attackCooldown += 0.1f + offset;

            yield return new WaitForSeconds(0.1f + offset);
        }
    }

    IEnumerator Attack()
    {
        bool canAttack;

        // The path is cleared and the idle pose set directly, because CheckPath only updates
        // animator flags during WALKING and PURSUIT.
        _navAgent.ResetPath();
        _animator.SetBool("move", false);
        _animator.SetBool("idle", true);
        _animator.SetBool("pursuit", false);

        while (state == AIState.ATTACK)
        {
            while (Managers.playerManager.sleeping)
                yield return null;

            // If the player is already dead on arrival, the creature resets and goes back to
            // patrolling, the same as after a kill.
            if(Managers.playerManager.curHealth <= 0)
            {
                _navAgent.ResetPath();
                state = AIState.WALKING;
                _navAgent.stoppingDistance = 0.1f;
                curHealth = maxHealth;

                walkingPaused = false;
                aggressionEnable = false;
                aggressionPause = true;

                aggressionCooldown = 0;

                StartCoroutine("Walking");
                break;
            }
            
            // If the player steps out of range, the creature goes back to Pursuit with a fresh
            // path instead of attacking.
            canAttack = Vector3.Distance(this.transform.position, Managers.playerManager.playerScript.transform.position) <= attackRange;

            if (!canAttack)
            {
                _navAgent.CalculatePath(Managers.playerManager.playerScript.transform.position, tempPath);

                while (_navAgent.pathPending)
                    yield return null;

                _navAgent.SetPath(tempPath);

                state = AIState.PURSUIT;
                _navAgent.stoppingDistance = attackRange - 0.5f;
                StartCoroutine("Pursuit");
                break;
            }

            if (attackCooldown >= attackInterval && canAttack)
            {
                attackCooldown = 0;

                if (attackAnimations.Length != 0)
                {
                    int index = Random.Range(0, attackAnimations.Length);

                    _animator.SetTrigger(attackAnimations[index]);
                }
                else
                    _animator.SetTrigger("Attack");

                // Each AIid owns three consecutive sound slots: two attack sounds followed by the
                // death sound used in Die. For example, an AIid whose value is 2 plays slot 13 or
                // 14 here and slot 15 on death.
                int sound = 7 + Random.Range(0, 2) + (3 * (int)AIid);

                Managers.soundManager.PlayAudioClip((SoundIndex)sound);
                Managers.playerManager.playerScript.Damage(attackDamage, true);

                // Checks right after dealing damage so a killing blow ends the attack at once.
                if(Managers.playerManager.curHealth <= 0)
                {
                    walkingPaused = false;
                    aggressionEnable = false;
                    aggressionPause = true;

                    state = AIState.WALKING;
                    aggressionCooldown = 0;
                    _navAgent.stoppingDistance = 0.1f;
                    curHealth = maxHealth;
                    StartCoroutine(Walking());
                    break;
                }
            }

            if (attackCooldown < attackInterval)
                attackCooldown += 0.1f + offset;

            yield return new WaitForSeconds(0.1f + offset);
        }
    }

    IEnumerator PlayerLook()
    {
        while (state == AIState.ATTACK)
        {
            while (Managers.playerManager.sleeping)
                yield return null;

            // Uses the creature's own height so it only turns around the vertical axis and never
            // tilts. Managers.helpVector3 serves as a shared scratch vector.
            Managers.helpVector3.x = Managers.playerManager.playerScript.transform.position.x;
            Managers.helpVector3.y = transform.position.y;
            Managers.helpVector3.z = Managers.playerManager.playerScript.transform.position.z;

            transform.LookAt(Managers.helpVector3);

            yield return null;
        }
    }

    public void Damage(int amount)
    {
        // Health is clamped to the range 0 to maxHealth, so overkill damage leaves 0.
        curHealth = Mathf.Clamp(curHealth - amount, 0, maxHealth);

        // Being hit while patrolling starts a chase even when `aggressive` is false. Hits taken
        // during PURSUIT or ATTACK only play the hit reaction.
        if (state == AIState.WALKING && curHealth > 0)
        {
            aggressionEnable = true;
            aggressionPause = false;
            state = AIState.PURSUIT;
            _navAgent.stoppingDistance = attackRange - 0.5f;
            aggressionCooldown = 0;
            isPosSaved = true;
            posSaved = this.transform.position;

            StartCoroutine("Pursuit");
        }

        // Rewards, progress reports and events all fire here, before the death animation starts.
        if (curHealth <= 0)
        {
            aggressionEnable = false;
            curHealth = 0;

            Managers.playerManager.ExpGain(expGain);

            // Kill progress for the child's needs counts only at childStage 2 and while the child
            // is disabled, attacking or idle.
            if (Managers.childManager.state == ChildScript.ChildState.DISABLED ||
                Managers.childManager.state == ChildScript.ChildState.ATTACK ||
                Managers.childManager.state == ChildScript.ChildState.IDLE)
            {
                if (Managers.childManager.childStage == 2)
                {
                    if (AIid == AIid.MOUSE && Managers.childManager.needsScript != null)
                        Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.ATTACK_MOUSE);

                    if (AIid == AIid.SNAKE && Managers.childManager.needsScript != null)
                        Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.ATTACK_SNAKE);

                    if (AIid == AIid.BADGER && Managers.childManager.needsScript != null)
                        Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.ATTACK_BADGER);
                }
            }

            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.AI_KILLED, (int)AIid, 0);
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.ENEMY_DEFEAT, AIid, null);

            state = AIState.DIE;
            StartCoroutine(Die());

            return;
        }
        else
            _animator.SetTrigger("TakeDamage");
    }

    public IEnumerator Spawning(Vector3 posToSpawn)
    {
        transform.position = posToSpawn;

        NavMeshHit hit;

        // Moves to the spawn point first, then snaps to the NavMesh within 1 unit when possible.
        if (NavMesh.SamplePosition(posToSpawn, out hit, 1f, NavMesh.AllAreas))
            transform.position = hit.position;
        else
            transform.position = posToSpawn;

        // The creature grows from zero scale in steps of 0.05 every 0.01 seconds, so about 20
        // steps.
        transform.localScale = Vector3.zero;

        curHealth = maxHealth;

        _navAgent.enabled = true;
        _animator.enabled = true;
        _mesh.enabled = true;
        _collider.enabled = true;

        float scale = 0f;

        while(scale < 1)
        {
            scale += 0.05f;
            transform.localScale = Vector3.one * scale;
            yield return new WaitForSeconds(0.01f);
        }

        state = AIState.WALKING;
        _navAgent.stoppingDistance = 0.1f;

        // When coming back from a saved spot, the waypoint index moves one more step in its
        // current direction. It is then clamped to the array bounds before heading there.
        if(isPosSaved && wayPoints.Length > 0)
        {
            isPosSaved = false;

            if (isReturningWay)
                curWayPoint--;
            else
                curWayPoint++;

            if (curWayPoint < 0)
                curWayPoint = 0;

            if (curWayPoint > wayPoints.Length - 1)
                curWayPoint = wayPoints.Length - 1;

            _navAgent.CalculatePath(wayPoints[curWayPoint], tempPath);

            while (_navAgent.pathPending)
                yield return null;

            _navAgent.SetPath(tempPath);

            while (_navAgent.pathPending)
                yield return null;
        }

        StartCoroutine("Walking");
    }

    IEnumerator Disabled(float pause = 0)
    {
        // A nonzero pause is used on first start and after death. In those cases the creature
        // reappears at a random waypoint, and the patrol direction is set if that point is an end.
        if(pause != 0)
        {
            curWayPoint = Random.Range(0, wayPoints.Length);

            if (curWayPoint == wayPoints.Length - 1)
                isReturningWay = true;

            if (curWayPoint == 0)
                isReturningWay = false;
        }

        float scale = 1f;

        // Shrinks only if currently visible, so the first call skips straight to hiding.
        if (_mesh.enabled)
        {
            while(scale > 0)
            {
                scale -= 0.05f;

                if (scale < 0)
                    scale = 0;

                transform.localScale = Vector3.one * scale;
                yield return new WaitForSeconds(0.01f);
            }
        }

        // Turning off the agent and collider keeps a hidden creature from moving or being hit.
        _mesh.enabled = false;
        _animator.enabled = false;
        _navAgent.enabled = false;
        _collider.enabled = false;

        if (pause != 0  )
            yield return new WaitForSeconds(pause);

        while (state == AIState.DISABLED)
        {
            while (Managers.playerManager.sleeping)
                yield return null;

            Vector3 posToSpawn;

            // After going out of range (pause 0), the creature reappears at posSaved, or at its
            // start position if nothing was saved.
            if (pause == 0)
            {
                if (!isPosSaved)
                    posToSpawn = spawnCenter;
                else
                    posToSpawn = posSaved;
            }
            else
                posToSpawn = wayPoints[curWayPoint];

            float distance = Vector3.Distance(posToSpawn, Managers.playerManager.playerScript.transform.position);

            // Checked every 1+offset seconds until the player comes within spawnRadius.
            if(distance < spawnRadius)
            {
                state = AIState.SPAWNING;
                StartCoroutine(Spawning(posToSpawn));
                break;
            }
            else
                yield return new WaitForSeconds(1 + offset);
        }
    }

    #region Animation and navmesh

    private void Update()
    {
        // Divides by 3, so with defaults the parameter is 1 at walkSpeed and 2 at pursuitSpeed.
        if(_animator.enabled)
            _animator.SetFloat("speed", _navAgent.velocity.magnitude / 3);
    }

    IEnumerator CheckPath()
    {
        while (true)
        {
            while (Managers.playerManager.sleeping)
                yield return null;

            if (state == AIState.WALKING || state == AIState.PURSUIT)
            {
                // Uses a 0.1 margin, tighter than the 0.5 margin Walking uses to choose a new
                // target.
                if (_navAgent.remainingDistance <= _navAgent.stoppingDistance + 0.1f || !_navAgent.hasPath)
                {
                    _navAgent.ResetPath();

                    _animator.SetBool("move", false);
                    _animator.SetBool("idle", true);
                    _animator.SetBool("pursuit", false);
                }

                else
                {
                    // The chosen pose matches the state: "move" while patrolling, "pursuit" while
                    // chasing.
                    _animator.SetBool("idle", false);
                    if(state == AIState.WALKING)
                    {
                        _animator.SetBool("pursuit", false);
                        _animator.SetBool("move", true);
                    }
                    else
                    {
                        _animator.SetBool("pursuit", true);
                        _animator.SetBool("move", false);
                    }
                }

            }

            yield return null;
        }
    }

    IEnumerator Die()
    {
        // The agent and collider are switched off before the death animation, so the body neither
        // moves nor takes hits.
        _navAgent.enabled = false;
        _collider.enabled = false;

        _animator.SetBool("move", false);
        _animator.SetBool("idle", false);
        _animator.SetBool("pursuit", false);
        _animator.SetTrigger("Die");

        int sound = 9 + ((int)AIid * 3);

        Managers.soundManager.PlayAudioClip((SoundIndex)sound);

        float deathWaitTimer = 0;

        // Counts whole seconds up to dieInterval; time spent sleeping does not count.
        while (state == AIState.DIE && deathWaitTimer < dieInterval)
        {
            while (Managers.playerManager.sleeping)
                yield return null;

            deathWaitTimer++;
            yield return new WaitForSeconds(1f);
        }

        // Sinks the body 2 units in total (40 steps of 0.05) before hiding it.
        for(int i = 0; i < 40; i++)
        {
            transform.position -= Vector3.up * 0.05f;

            yield return new WaitForSeconds(0.01f);
        }

        // Hides the creature, then respawns it at a random waypoint after respawnInterval seconds,
        // once the player is within spawnRadius.
        state = AIState.DISABLED;
        StartCoroutine(Disabled(respawnInterval));
    }

    #endregion

}
