/*
 * Moves the player's CharacterController in FixedUpdate. Each step turns from axis and joystick
 * input, then probes downward for ground and climbable surfaces. It picks a forward speed for
 * walking, climbing or flying, sets animator flags, then makes a separate vertical move for
 * gravity and jumps. Update only records the jump key for the next physics step. Flight begins
 * while airborne with the body tilted under maxFlyRot + 2 degrees: after wingsOnInterval of such
 * time OpenWings shows the wings and seeds the fly speed from the last forward speed.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
	CharacterController _charController;

	public float maxFlySpeed = 20;
	public float minFlySpeed = 3;
	public float flySpeedInc = 0.3f;
	public float maxFlyRot = 20;

	public float changeRunValue = 0.9f;
	public float changeIdleValue = 30.0f;

	public float moveSpeed = 10.0f;
	public float gravity = -0.9f;
	public float rotSpeed = 300.0f;
	public float jumpSpeed = 15.0f;
	public float terminalVelocity = -2.7f;

	Animator _animator;
	float minFall = -1.5f;

	[HideInInspector]
	private float _rotY;
	private float _vertSpeed;
	private Vector3 movement = new Vector3(0f, 0f, 0f);

	public bool needCorrection = true;
	public bool isMoved;

	RotationCorrector _rotationCorrector;
	public bool cameraClip = false;

	[HideInInspector]
	public Vector2 joystickDir = Vector2.zero;

	public bool grounded = true;
	public bool hitGround = false;
	public bool treeClimbEnabled;
	public float treeClimbSpeed = 5.0f;
	public float treeClimpRotMultiplier = 0.7f;

	[SerializeField]
	Transform center;

	public GameObject wingsObj;
	public bool needStop;

	float wingsOnCooldown = 0;
	float wingsOnInterval = 0.25f;

	float jumpInterval = 0.2f;
	float jumpCooldown = 0;
	bool jumping = false;
	bool jumpPressed = false;

	float curFlySpeed = 0;
	float curFlyRot = 0;

	/// <summary>
	/// Forward speed from the last physics step; OpenWings starts flight at this value.
	/// </summary>
	float saveDelta = 0;

	void Start()
	{
		_charController = GetComponent<CharacterController>();
        _animator = GetComponent<Animator>();
		_rotationCorrector = GetComponent<RotationCorrector>();
		_animator.SetBool("idle", true);
	}

	void FixedUpdate()
	{
		// Turning is scaled down while climbing, to 0.7× with the default multiplier.
		float rMultiplier = 1;
		if (treeClimbEnabled)
		{
			rMultiplier = treeClimpRotMultiplier;
		}

		// Besides input, being off the ground also enters this block, so the rotation corrector
		// keeps running in the air.
		if (Input.GetAxis("Horizontal") != 0 ||
			Input.GetAxis("Vertical") != 0 || !hitGround
			|| joystickDir != Vector2.zero)
		{//ПЕРЕДВИЖЕНИЕ ПЕРСОНАЖА
			
			if(!Managers.playerManager.actionPause && !Managers.playerManager.sleeping)
			{
				if (!_rotationCorrector.correctionPause)//ВРАЩЕНИЕ ВОКРУГ СВОЕЙ ОСИ
				{
					_rotY = Input.GetAxis("Horizontal") * rotSpeed * Time.fixedDeltaTime * rMultiplier;
					transform.RotateAround(transform.position, transform.up, _rotY);

					// The joystick x is squared with its sign kept, so half deflection turns at a
					// quarter rate. It adds to the keyboard turn applied above.
					_rotY = joystickDir.x * Mathf.Abs(joystickDir.x) * rotSpeed * Time.fixedDeltaTime * rMultiplier;
					transform.RotateAround(transform.position, transform.up, _rotY);
				}
				else//ВРАЩЕНИЕ  ПРИ РОВНОЙ ПОЗИЦИИ ХАРАКТЕРА 
				{
					_rotY = Input.GetAxis("Horizontal") * rotSpeed * Time.fixedDeltaTime * rMultiplier;
					transform.RotateAround(transform.position, Vector3.up, _rotY);

					_rotY = joystickDir.x * Mathf.Abs(joystickDir.x) * rotSpeed * Time.fixedDeltaTime * rMultiplier;
					transform.RotateAround(transform.position, Vector3.up, _rotY);
				}
			}

			if (needCorrection)
			{
				_rotationCorrector.Correction();
			}
		}

		RaycastHit[] hits;
		// The first hit on layer 8 or 14 within radius + 0.4 below center sets grounded, and layer
		// 14 also enables climbing. If no hit is on those layers, both stay false.
		hits = Physics.RaycastAll(center.position, -transform.up, _charController.radius + 0.4f);

		if (hits.Length == 0)
		{
			treeClimbEnabled = false;
			grounded = false;
		}
		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].transform.gameObject.layer == 8 || hits[i].transform.gameObject.layer == 14)
			{
				grounded = true;

				if (hits[i].transform.gameObject.layer == 14)
				{
					treeClimbEnabled = true;
				}
				else
				{
					treeClimbEnabled = false;
				}
				break;
			}
			if (i == hits.Length - 1)//если не земля
			{
				treeClimbEnabled = false;
				grounded = false;
			}
		}

		// The tilt from world up decides whether flight can start and which idle pose is used.
		var angle = Vector3.Angle(transform.up, Vector3.up);

		float currentHeight = 0;
		float zDelta = 0;

		if(!wingsObj.activeSelf && !Managers.playerManager.sleeping)
        {
			zDelta = Input.GetAxis("Vertical") * moveSpeed + joystickDir.y * moveSpeed;

			if (!treeClimbEnabled)
			{
				// Keyboard and joystick add before the clamp, and backward speed is capped at half
				// of forward: with moveSpeed 10 the range is -5..10.
				zDelta = Mathf.Clamp(zDelta, -0.5f * moveSpeed, moveSpeed);
			}
			else
			{
				zDelta = Mathf.Clamp(zDelta, -0.5f * treeClimbSpeed, treeClimbSpeed);
			}
		}

		if (Managers.playerManager.actionPause)
		{
			zDelta = 0;
		}
		else if (!grounded && angle < maxFlyRot + 2)
		{
			_animator.SetBool("idle", false);
			_animator.SetBool("horIdle", false);
			_animator.SetBool("move", false);
			_animator.SetBool("horMove", false);
			_animator.SetBool("fly", true);

            // The air-time counter resets whenever this branch is left, so wings open only after
            // 0.25 s (default) of continuous eligible fall.
            if (wingsOnCooldown >= wingsOnInterval && !wingsObj.activeSelf)
            {
				OpenWings();
			}
            else
            {
				wingsOnCooldown += Time.fixedDeltaTime;
            }

			if (wingsObj.activeSelf)
            {
				// Backward input eases the speed toward minFlySpeed and forward input adds
				// flySpeedInc each step. With no input, speed is only lifted up to minFlySpeed,
				// and the clamp caps it at maxFlySpeed.
				if (joystickDir.y + Input.GetAxis("Vertical") < 0)
                {
					if (curFlySpeed > minFlySpeed)
					{
						curFlySpeed -= flySpeedInc;
						if (curFlySpeed < minFlySpeed)
						{
							curFlySpeed = minFlySpeed;
						}
					}
					else if (curFlySpeed < minFlySpeed)
					{
						curFlySpeed += flySpeedInc;
						if (curFlySpeed > minFlySpeed)
						{
							curFlySpeed = minFlySpeed;
						}
					}
				}
				else if (joystickDir.y + Input.GetAxis("Vertical") > 0)
				{
					curFlySpeed += flySpeedInc;
				}
                else
                {
					if (curFlySpeed < minFlySpeed)
					{
						curFlySpeed += flySpeedInc;
						if (curFlySpeed > minFlySpeed)
						{
							curFlySpeed = minFlySpeed;
						}
					}
				}

				curFlySpeed = Mathf.Clamp(curFlySpeed, 0, maxFlySpeed);
				zDelta = curFlySpeed;

				// The target pitch scales with speed: at 10 of 20 with maxFlyRot 20 it is 10°, and
				// each step covers 1% of the gap. Only the change from curFlyRot is rotated, and
				// only while correction is paused.
				float t = curFlySpeed / maxFlySpeed * maxFlyRot;
				t = Mathf.Lerp(curFlyRot, t, 0.01f);

				if (_rotationCorrector.correctionPause)
				{
					transform.RotateAround(transform.position, transform.right, t - curFlyRot);
					curFlyRot = t;
				}
			}
		}
		else
		{
			curFlyRot = 0;
			wingsOnCooldown = 0;
			_animator.SetBool("fly", false);
            // FLY_END is sent only if the wings were open, just before they are hidden.
            if (wingsObj.activeSelf)
            {
				Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FLY_END, transform.position);
            }
			wingsObj.SetActive(false);

			
			if (!Managers.playerManager.actionPause)
			{
				if (joystickDir.y + Input.GetAxis("Vertical") != 0)
				{//АНИМАЦИЯ БЕГА
					if (!Managers.playerManager.actionPause)
					{
						if (!treeClimbEnabled)
						{
							_animator.SetFloat("speed", Mathf.Abs(zDelta / moveSpeed));
						}
						else
						{
							_animator.SetFloat("speed", Mathf.Abs(zDelta / treeClimbSpeed));
						}
						_animator.SetBool("idle", false);
						_animator.SetBool("horIdle", false);
						// Input above changeRunValue selects move; any smaller nonzero input,
						// including backward, selects horMove.
						if (joystickDir.y + Input.GetAxis("Vertical") > changeRunValue)
						{
							_animator.SetBool("move", true);
							_animator.SetBool("horMove", false);
						}
						else
						{
							_animator.SetBool("horMove", true);
							_animator.SetBool("move", false);
						}
					}
				}
				else
				{
					_animator.SetBool("move", false);
					_animator.SetBool("horMove", false);
					if (angle > changeIdleValue)
					{
						_animator.SetBool("horIdle", true);
						_animator.SetBool("idle", false);
					}
					else
					{
						_animator.SetBool("idle", true);
						_animator.SetBool("horIdle", false);
					}
				}
				if (joystickDir.y == 0)
				{
					_animator.speed = 1;
				}
			}
		}
		
		// currentHeight is always 0 here, so only forward speed is used, scaled by the step time
		// and turned into the player's frame.
		movement.Set(currentHeight, 0f, zDelta);
		movement *= Time.fixedDeltaTime;
		movement = transform.TransformDirection(movement);

		if (!Managers.playerManager.sleeping)
		{
			_charController.Move(movement);
		}

		// A shorter ray (radius + 0.1), taken after the move, sets hitGround, which decides
		// between jumping and gravity.
		hits = Physics.RaycastAll(center.position, -transform.up, _charController.radius + 0.1f);

		if(hits.Length == 0)
        {
			hitGround = false;
		}
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform.gameObject.layer == 8 || hits[i].transform.gameObject.layer == 14)
            {
				hitGround = true;
				break;
			}
			if(i == hits.Length - 1)//если не земля
            {
				hitGround = false;
			}
		}

		if (hitGround)
		{
			if (jumpPressed)
			{
				JumpButton();
			}
			else { if (jumping && jumpCooldown >= jumpInterval) { jumping = false; } if (!jumping) { _vertSpeed = 0; } }
		}
		else
		{
			// Gravity builds per step until terminalVelocity: with -0.9 and a 0.02 s step, speed
			// drops by 0.018 each step.
			_vertSpeed += gravity * Time.fixedDeltaTime;
			if (_vertSpeed < terminalVelocity)
			{
				_vertSpeed = terminalVelocity;
			}
			if (_charController.isGrounded)
			{//ПАДЕНИЕ ДО ЗЕМЛИ
			}
		}
		// The recorded press is used up every step, whether or not a jump happened.
		jumpPressed = false;

		if (jumping)
		{
			jumpCooldown += Time.fixedDeltaTime;
		}

		_vertSpeed = Mathf.Clamp(_vertSpeed, terminalVelocity, jumpSpeed);

		movement.x = 0;
		movement.z = 0;
		// The vertical speed is applied along local up as a per-step distance, with no step-time
		// scaling.
		movement.y = _vertSpeed;
		movement = transform.TransformDirection(movement);
		_charController.Move(movement);

		if (zDelta != 0)
		{
			isMoved = true;
		}
		else
		{
			// isMoved mirrors whether this step had any forward speed.
			isMoved = false;
		}
		saveDelta = zDelta;
	}

	void Update()
    {
		// Read here: a frame may have no physics step to see the key go down.
		jumpPressed |= Input.GetButtonDown("Jump");
    }

	/// <summary>
	/// Jumps when either ground flag is set and actions aren't paused. It sets vertical speed to
	/// jumpSpeed, restarts the jump timer and makes one vertical move at once.
	/// </summary>
	public void JumpButton()
    {
		if(hitGround || grounded)
        {
			if (!Managers.playerManager.actionPause)
			{
				_vertSpeed = jumpSpeed;
				jumping = true;
				jumpCooldown = 0;

				_vertSpeed = Mathf.Clamp(_vertSpeed, terminalVelocity, jumpSpeed);

				movement.x = 0;
				movement.z = 0;
				movement.y = _vertSpeed;
				movement = transform.TransformDirection(movement);
				_charController.Move(movement);
			}	
		}
	}

	/// <summary>
	/// Works only while the animator's fly flag is on. The first opening seeds curFlySpeed from
	/// saveDelta and sends FLY_START; later calls just keep the wings active.
	/// </summary>
	public void OpenWings()
	{
		if (_animator.GetBool("fly"))
		{
			if (!wingsObj.activeSelf)
			{
				curFlySpeed = saveDelta;
				Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FLY_START, transform.position);
			}
			wingsObj.SetActive(true);
		}
	}
}
