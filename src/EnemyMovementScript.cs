using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class EnemyMovementScript : MonoBehaviour
{
    public bool isSoldier;

    // ANIMATION

    [Header("Animation")]

    public AnimationClip move;
    public AnimationClip idle, hurt;
    public AnimationClip[] attack;
    public AnimationClip die;

    Animation _animation;

    Animator _animator;

    // AGENT & TARGET

    NavMeshAgent agent;

    Transform castleTarget, target;

    TargetHealthScript THS;

    // ANIMATOR VALUE

    [Header("Animator")]
    public int moveNumber;
    public float[] moveSpeed;
    public bool multipleBody;
    EnemyHealthScript EHS;

    bool moveAndStayDone;

    // ATTACK VARIABLE

    [Header("Attack Setting")]
    public float attackSpeed;

    public int numberOfAttack;

    bool isAttacking;

    public int damage;

    public float[] damageTime;

    public float[] damageTimeBis;

    public bool attackOnce;

    Coroutine attackCoroutine;

    Coroutine attackAnimatorCoroutine;

    Coroutine attackAnimationCoroutine;

    bool checkTargetIsDead;

    // DEATH VARIABLES

    [Header("Death Setting")]
    public float deathTime;
    bool isDead;

    // HURT VARIABLES

    Coroutine hurtCoroutine;
    bool hurted;
    public float hurtTime;

    // function to play a animation
    void PlayAnimation(AnimationClip animationClip)
    {
        if (_animation && !isDead)
        {
            _animation.clip = animationClip;
            _animation.Play();
        }
    }

    // function to control animator character
    void PlayAnimator(string anim, bool active)
    {
        if (_animator)
        {
            _animator.SetBool(anim, active);
        }
    }

    // change animator layer
    void ChangeLayer()
    {
        // Picks one move layer at random and gives it full weight; a zero or missing speed entry
        // keeps the current agent speed.
        int v = Random.Range(0, moveNumber);

        if (v < moveSpeed.Length)
        {
            agent.speed = moveSpeed[v] == 0 ? agent.speed : moveSpeed[v];
        }

        for (int i = 0; i < moveNumber; i++)
        {
            _animator.SetLayerWeight(i, i == v ? 1 : 0);
        }
    }

    // change body
    void ChangeBody()
    {
        // Body children must be named "0", "1", ...; only the picked one stays active and its
        // EnemySpeedScript overrides speed and hp before health Init has effectively run.
        if (transform.Find("Body"))
        {
            Transform body = transform.Find("Body");

            int child = body.childCount;

            if (child > 0)
            {
                int random = Random.Range(0, child);

                for (int i = 0; i < child; i++)
                {
                    if (body.Find(i.ToString()))
                    {
                        body.Find(i.ToString()).gameObject.SetActive(i == random);

                        if (i == random)
                        {
                            Transform t = body.Find(i.ToString());

                            if (t.GetComponent<EnemySpeedScript>() && GetComponent<EnemyHealthScript>())
                            {
                                agent.speed = t.GetComponent<EnemySpeedScript>().speed;

                                GetComponent<EnemyHealthScript>().hp = t.GetComponent<EnemySpeedScript>().health;
                            }
                        }
                    }
                }
            }
        }
    }

    void Awake()
    {
        // Zero inspector values get defaults: one move layer, 5 s between attacks, 1 s hurt, 1
        // damage.
        moveNumber = moveNumber == 0 ? 1 : moveNumber;
        attackSpeed = attackSpeed == 0 ? 5 : attackSpeed;
        hurtTime = hurtTime == 0 ? 1 : hurtTime;
        damage = damage == 0 ? 1 : damage;

        if (GetComponent<Animation>())
        {
            _animation = GetComponent<Animation>();
        }

        PlayAnimation(idle);

        if (GetComponent<Animator>())
        {
            _animator = GetComponent<Animator>();
        }

        if (GetComponent<EnemyHealthScript>())
        {
            EHS = GetComponent<EnemyHealthScript>();
        }

        // allow for path if any
        if (GameObject.FindGameObjectWithTag("Target") && GetComponent<NavMeshAgent>())
        {
            // assign castle as a target components if this is a minions
            if (!isSoldier)
            {
                castleTarget = GameObject.FindGameObjectWithTag("Target").transform;
            }

            agent = GetComponent<NavMeshAgent>();

            // change the speed
            agent.speed = Random.Range(agent.speed - 0.5f, agent.speed + 0.5f);

            // change move layer
            if (moveNumber > 0 && _animator)
            {
                ChangeLayer();
            }

            // change body
            if (multipleBody)
            {
                ChangeBody();
            }

            if (isSoldier)
            {
                StartCoroutine(MoveAndStay());
            }
            else {
                MoveToTarget(castleTarget);
            }
        }
        else {

            // Without a castle tagged "Target" or a NavMeshAgent the unit cannot move and is
            // removed.
            Destroy(gameObject);
        } 
    }

    // to soldier only, move forward a little then wait for enemy
    IEnumerator MoveAndStay()
    {
        // Soldiers step 3 units forward, then after 1 s hold position unless a target was found.
        agent.SetDestination(transform.position + transform.forward * 3);

        yield return new WaitForSeconds(1);

        // stop if move is not done
        if (!target)
        {
            StopMovement(false, "move and stay");
        }

        moveAndStayDone = true;
    }

    public void MoveToTarget(Transform _target)
    {
        // stop function if this is dead
        if (isDead || isAttacking)
        {
            return;
        }

        // dont do anything and return, if this class is already assign to attack enemy
        if (target)
        {
            return;
        }

        // stop attack coroutine if hurt by someone and it stop chasing different enemy
        StopAttackCoroutine();

        target = _target;

        if (target && agent)
        {
            // change agent destination
            agent.SetDestination(target.position);

            // play move animation
            PlayAnimation(move);

            // play animator move
            PlayAnimator("move", true);
        }
    }

    public void AttackTarget(Transform _target = null)
    {
        // stop function if this is dead
        if (isDead || isAttacking)
        {
            return;
        }

        // minions cannot change target ONLY IF this is a minion and he already have target
        if (!isSoldier && target && target != castleTarget)
        {
            return;
        }

        if (_target)
        {
            target = _target;
        }
        else {
            target = castleTarget;
        }

        StopMovement(true, "attack target");

        // attack one time
        if (attackOnce)
        {
            AttackOnce();
            return;
        }

        // stop attack coroutine
        StopAttackCoroutine();

        // start attack
        attackCoroutine = StartCoroutine(Attack());
    }

    // stop attack coroutine
    void StopAttackCoroutine()
    {
        // stop attack coroutine
        if (attackCoroutine != null)
        {
            StopCoroutine(attackCoroutine);
        }

        if (attackAnimationCoroutine != null)
        {
            StopCoroutine(attackAnimationCoroutine);
        }

        if (attackAnimatorCoroutine != null)
        {
            StopCoroutine(attackAnimatorCoroutine);
        }
    }

    // function to attack
    IEnumerator Attack()
    {
        // loop the attack, stop if this is dead
        while (!isDead && target && ((target.GetComponent<TargetHealthScript>() && !target.GetComponent<TargetHealthScript>().isDead) || (target.GetComponentInParent<EnemyHealthScript>() && !target.GetComponentInParent<EnemyHealthScript>().isDead)) )
        {
            isAttacking = true;

            // play attack animator
            if (_animator)
            {
                if (numberOfAttack > 0)
                {
                    if (!hurted)
                    {
                        int v = Random.Range(0, numberOfAttack);

                        if (attackAnimatorCoroutine != null)
                        {
                            StopCoroutine(attackAnimatorCoroutine);
                        }

                        attackAnimatorCoroutine = StartCoroutine(AttackAnimator(v));
                    }
                }
            }
            else if (_animation) {

                // use legacy animation rather than animator
                if (attack.Length > 0)
                {
                    if (!hurted)
                    {
                        int v = Random.Range(0, attack.Length);

                        if (attackAnimationCoroutine != null)
                        {
                            StopCoroutine(attackAnimationCoroutine);
                        }

                        attackAnimationCoroutine = StartCoroutine(AttackAnimation(v));
                    }
                }
            }

            // attack another enemy delay
            yield return new WaitForSeconds(attackSpeed);
        }
    }

    void HurtEnemy()
    {
        // No damage once this unit died or its target is gone during the damage delay.
        if (!isDead && target && target.GetComponent<TargetHealthScript>())
        {
            target.GetComponent<TargetHealthScript>().RemoveHp(damage);
        }
        else if (!isDead && target && target.GetComponentInParent<EnemyHealthScript>()) {
            target.GetComponentInParent<EnemyHealthScript>().RemoveHp(false, damage);
        }

        checkTargetIsDead = true;

        // isAttacking clears after each hit, which lets Update resume chasing between swings.
        StartCoroutine(CheckTargetIsDead());

        isAttacking = false;
    }

    void Update()
    {
        if (isSoldier && agent && !isDead && moveAndStayDone)
        {
            if (target && !isAttacking)
            {
                agent.SetDestination(target.position);
            }

            // stop if theres no target and isnt attacking another enemy
            if (!target || isAttacking)
            {
                agent.SetDestination(transform.position);
            }

            // rotate if target is already there and if he is attacking
            if (target && isAttacking)
            {
                RotateTowards();
            }
        }
    }

    IEnumerator CheckTargetIsDead()
    {
        // check soldier
        if (isSoldier)
        {
            while (!isDead && checkTargetIsDead)
            {
                if (!target)
                {
                    checkTargetIsDead = false;
                }

                yield return new WaitForSeconds(2);
            }
        }
        else {

            // minions go back to the castle once their target is gone
            while (target != castleTarget && castleTarget != null && !isDead && checkTargetIsDead)
            {
                if (!target)
                {
                    MoveToTarget(castleTarget);
                    checkTargetIsDead = false;
                }

                yield return new WaitForSeconds(2);
            }
        }
    }

    // attack and die off
    void AttackOnce()
    {
        HurtEnemy();

        if (EHS)
        {
            EHS.Die(false);
        }
    }

    /// <summary>
    /// damageTime[index] delays the first hit of attack index; a damageTimeBis entry adds a second
    /// hit, otherwise only one.
    /// </summary>
    IEnumerator LaunchDamageAfter(int index = 0)
    {
        // damage from damageTime
        float delayTime = 0;

        if (damageTime.Length > index)
        {
            delayTime = damageTime[index];
        }

        yield return new WaitForSeconds(delayTime);

        HurtEnemy();

        StartCoroutine(LaunchDamageAfterBis(index));
    }

    IEnumerator LaunchDamageAfterBis(int index)
    {
        // damage from damageTimeBis
        // 2 value for damage for some animation
        float delayTimeBis = 0;
        bool damageBis = false;

        if (damageTimeBis.Length > index)
        {
            delayTimeBis = damageTimeBis[index];
            damageBis = true;
        }

        yield return new WaitForSeconds(delayTimeBis);

        if (damageBis)
        {
            HurtEnemy();
        }
    }

    // launch attack animator
    IEnumerator AttackAnimator(int index)
    {
        // Animator attack states use 1-based values; 0 is reset after 0.1 s so the state is not
        // retriggered.
        _animator.SetInteger("attack", index + 1);

        StartCoroutine(LaunchDamageAfter(index));

        yield return new WaitForSeconds(0.1f);

        _animator.SetInteger("attack", 0);
    }

    // launch attack animation
    IEnumerator AttackAnimation(int index)
    {
        AnimationClip animationClip = attack[index];

        // play attack
        PlayAnimation(animationClip);

        // launch damage
        StartCoroutine(LaunchDamageAfter(index));

        yield return new WaitForSeconds(animationClip.length);

        // after play the animation, play idle animation
        PlayAnimation(idle);
    }

    // function to stop movement 
    public void StopMovement(bool rotate = false, string from = null)
    {
        // stop movement
        if (agent)
        {
            agent.SetDestination(transform.position);

            // play idle animation
            PlayAnimation(idle);

            // play idle animatior
            PlayAnimator("move", false);

            // destroy this agent if minions only
            if (!isSoldier && target == castleTarget)
            {
                Destroy(agent);
            }

            if (rotate)
            {
                RotateTowards();
            }
        }
    }

    // rotate to target
    void RotateTowards()
    {
        if (target)
        {
            Vector3 direction = (target.position - transform.position).normalized;
            Quaternion lookRotation = Quaternion.LookRotation(direction);

            transform.rotation = lookRotation;
        }
    }

    public void Die(bool instantly = false)
    {
        if (hurtCoroutine != null)
        {
            StopCoroutine(hurtCoroutine);
        }

        // play animation
        PlayAnimation(die);

        // play animator
        PlayAnimator("die", true);

        isDead = true;

        StartCoroutine(Delete(instantly));
    }

    // delete object
    IEnumerator Delete(bool instantly = false)
    {
        // death time
        float time = 1;

        // get death from animation
        if (_animation)
        {
            time = die ? die.length : 1;
        }
        else if (_animator) {
            time = deathTime > 0 ? deathTime : 1;
        }

        yield return new WaitForSeconds(instantly ? 0 : time);

        // Stops pending attack and damage coroutines before the soldier count is updated and the
        // object destroyed.
        StopAllCoroutines();

        // if this is soldier, remove him from the counter
        if (isSoldier)
        {
            TargetHealthScript.instance.RemoveSoldier();
        }

        Destroy(gameObject);
    }

    // called when got damage
    public void Hurt()
    {
        // stop movement for a little while
        if (!isAttacking && !hurted)
        {
            hurtCoroutine = StartCoroutine(HurtMovement());
        }

        if (_animation && !hurted)
        {
            // just to prevent a unsynced hurt animation
            StartCoroutine(EnableHurt());

            StartCoroutine(AfterHurtAnimation());
        }
        else if (_animator && !hurted) {

            StartCoroutine(EnableHurt());

            StartCoroutine(AfterHurtAnimator());
        }
    }

    // stop movement for a while to make it look like being delayed
    IEnumerator HurtMovement()
    {
        // stop movement
        if (agent)
        {
            agent.SetDestination(transform.position);
        }

        // Movement resumes 0.1 s before hurted clears.
        yield return new WaitForSeconds(hurtTime - 0.1f);

        // if theres target, retain its movement

        if (target && agent)
        {
            agent.SetDestination(target.position);
        }
    }

    // after got damage, play a hurt animation
    IEnumerator AfterHurtAnimation()
    {
        // play hurt
        PlayAnimation(hurt);

        yield return new WaitForSeconds(hurt ? hurt.length : .25f);

        // retain move animation to make it synced
        PlayAnimation(move);
    }

    IEnumerator EnableHurt()
    {
        hurted = true;

        yield return new WaitForSeconds(hurtTime);

        // retain to make it synced
        hurted = false;
    }

    IEnumerator AfterHurtAnimator()
    {
        // play hurt
        PlayAnimator("hurt", true);

        yield return new WaitForSeconds(.1f);

        // retain to make it synced
        PlayAnimator("hurt", false);
    }
}
