/*
 * Drives the player character through running, charging and jumping during play. While the
 * character is on the ground, each frame rotates it about a pivot at its front bottom edge at
 * rotSpeed. When 90 degrees have built up, it snaps one unit forward. Holding the play-screen
 * button charges jumpDistance, and Jump turns that charge into rise and fall times, a roll tween
 * and a random spin rate for the jump distance bar. UpdatePlayJump then moves the body, the bar
 * and the shadow until landing, which restores the running state. Create must run before the state
 * methods, and StartPlayBeginState resets the jump fields and starts the rotSpeed ramp.
 */
using UnityEngine;

public class ALMENIXCharacter : MonoBehaviour
{
	public const float RotSpeedUpDuration = 2F;
	public const float RotSpeedRatio = 0.5F;
	/// <summary>
	/// Top roll speed in degrees per second, reached over RotSpeedUpDuration seconds; at 540 one
	/// 90-degree step takes 1/6 second.
	/// </summary>
	private const float MaxRotSpeed = 540F;

	/// <summary>
	/// Rise and fall speeds are lerped by the charge fraction; at half charge the rise speed is 18
	/// and the fall speed is 15.
	/// </summary>
	private const float MinJumpUpSpeed = 12F;
	private const float MaxJumpUpSpeed = 24F;
	private const float MinJumpDownSpeed = 12F;
	private const float MaxJumpDownSpeed = 18F;

	/// <summary>
	/// Charge added per second of holding, so a full charge takes MaxJumpDistance / 16 seconds.
	/// </summary>
	private const float JumpDistAddSpeed = 16F;

	/// <summary>
	/// The bar spins at a random rate between -500 and -1000 degrees per second during the fall,
	/// scaled up to 1.5 times on weak jumps.
	/// </summary>
	private const float MaxJumpBarAngleSpeed = -1000F;
	private const float MinJumpBarAngleSpeed = -500F;
	private const float LowJumpBarAngleSpeedMultiply = 1.5F;

	private Vector3 vec3InitPos = Vector3.zero;
	private Vector3 vec3Pos = Vector3.zero;
	private Vector3 vec3LocalEulerAngles = Vector3.zero;
	private Vector3 vec3InitLocalEulerAngles = Vector3.zero;
	private Vector3 vec3PivotPoint = Vector3.zero;
	/// <summary>
	/// The roll in UpdatePlayRun turns the character about the line through vec3PivotPoint in this
	/// direction.
	/// </summary>
	private Vector3 vec3PivotAxis = new Vector3(0.0F, 0.0F, -1.0F);

	private Vector3 vec3JumpBarStartWorldPos = new Vector3(0.0F, 0.0F, -0.6F);
	private Vector3 vec3JumpBarEndWorldPos = new Vector3(0.0F, 0.0F, -0.6F);
	/// <summary>
	/// Bar end as an offset from the character, captured during the rise and spun during the fall.
	/// </summary>
	private Vector3 vec3JumpBarEndRelativePos = new Vector3(0.0F, 0.0F, 0.0F);

	private new Rigidbody rigidbody = null;
	private Material sharedMaterial = null;

	/// <summary>
	/// Id of the rotSpeed ramp tween, so landing can cancel only that tween and leave the roll
	/// tween alone.
	/// </summary>
	private int speedLeanTweenUniqueId; //For Calc - Jump Up

	private float rotSpeed = 0F;
	private float tempRotAngle = 0F;
	private float rollAngle = 0F;

	private float jumpDistance = 0F;
	private float jumpTime = 0F;
	private float jumpUpDuration = 0F;
	private float jumpDownDuration = 0F;
	private float jumpBarDuration = 0F;
	private float jumpBarAngleSpeed = 0F;

	ShadowProjector shadowProjector = null;
	/// <summary>
	/// Height over which the shadow fades from full opacity to none.
	/// </summary>
	private float MaxShadowDistance = 14F;
	private float MaxShadowOpacity = 1F;
	private float MaxShadowSizeMultiplier = 1.5F;

	public bool isJumping { get; private set; }

	public void Create()
	{
		this.rigidbody = GetComponent<Rigidbody>();
		//UnityEngine.Main Material 과 UnityEngine.Shared Material 의 차이
		this.sharedMaterial = GetComponent<Renderer>().sharedMaterial;

		//iPhone 4s Can't Shadow Projector
		if(SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.OpenGLES2)
		{
			// On OpenGLES2 the projector component is destroyed and shadowProjector stays null, so
			// every shadow update below is skipped.
			Destroy(GetComponent<ShadowProjector>());
		}
		else
		{
			this.shadowProjector = GetComponent<ShadowProjector>();
		}

		//Init
		transform.position = this.vec3InitPos = new Vector3(0.0F, 0.5F, 0.0F);
		// The pivot sits at the character's bottom: 0.5 - 0.5 = 0.
		this.vec3PivotPoint.y = this.vec3InitPos.y - 0.5F;
		this.vec3InitLocalEulerAngles = this.vec3LocalEulerAngles = transform.localEulerAngles;
	}

	public void SetTexture(Texture texture)
	{
		// This sets the texture on the shared material asset, so every renderer using that
		// material changes too.
		this.sharedMaterial.SetTexture("_MainTex", texture);
	}

	private void InitTrans()
	{
		// Both the cached vec3Pos and the transform are reset, because the roll and jump code
		// build on vec3Pos.
		transform.position = this.vec3Pos = this.vec3InitPos;
		transform.localEulerAngles = this.vec3LocalEulerAngles = this.vec3InitLocalEulerAngles;
	}

	public void StartHomeBeginState()
	{
		this.gameObject.SetActive(true);

		InitTrans();
	}

	public void StartPlayBeginState()
	{
		this.gameObject.SetActive(true);

		this.rollAngle = 0F;
		// The pivot is placed half a unit ahead of the current position, at the front bottom edge
		// the roll turns over.
		this.vec3PivotPoint.x = this.vec3Pos.x + 0.5F;

		//Jump
		this.isJumping = false;
		this.jumpTime = 0F;
		this.jumpUpDuration = this.jumpDownDuration = 0F;
		this.jumpDistance = 0F;
		this.rollAngle = 0F;
		this.jumpBarDuration = 0F;
		this.vec3JumpBarEndWorldPos.x = 0.0F;
		this.vec3JumpBarEndWorldPos.y = ALMENIXJumpDistanceBar.MinBottomPosY;

		this.rotSpeed = 0F;
		// Ramps rotSpeed from 0 to 540 over 2 seconds with easeInCirc, so rolling starts slowly.
		this.speedLeanTweenUniqueId = LeanTween.value(this.gameObject, 0F, MaxRotSpeed, RotSpeedUpDuration).setEase(LeanTweenType.easeInCirc).setOnUpdate((float value) => { this.rotSpeed = value; }).uniqueId;
	}

	public void StartPlayDeadBeginState()
	{
		// Cancels every tween on this object, including the speed ramp and any running roll tween.
		LeanTween.cancel(this.gameObject);
		this.gameObject.SetActive(false);
	}

	public void StartResultBeginState()
	{
		InitTrans();

		if(this.shadowProjector)
		{
			this.shadowProjector.ShadowOpacity = this.MaxShadowOpacity;
			this.shadowProjector.ShadowSize = 1.0F;
		}
	}

	public float GetPosX()
	{
		return transform.position.x;
	}

	public void Jump()
	{
		// A press does nothing while airborne or when nothing has been charged.
		if(this.isJumping || this.jumpDistance == 0F)
			return;

		this.isJumping = true;
		this.vec3Pos = transform.position;
		this.jumpTime = 0F;

		//Calc - Jump Up
		if(this.jumpDistance < 1F)
			this.jumpDistance = 1F;
		// Charge fraction used for every lerp below.
		float jumpReadyPercent = this.jumpDistance / ALMENIXContainer.MaxJumpDistance;
		float currJumpUpSpeed = Mathf.Lerp(MinJumpUpSpeed, MaxJumpUpSpeed, jumpReadyPercent);
		// Rise time is distance over speed; for example, a charge of 6 at a rise speed of 18 rises
		// for 1/3 second.
		this.jumpUpDuration = this.jumpDistance / currJumpUpSpeed;
		this.jumpDownDuration = this.jumpDistance / Mathf.Lerp(MinJumpDownSpeed, MaxJumpDownSpeed, jumpReadyPercent);

		this.jumpBarAngleSpeed = UnityEngine.Random.Range(MinJumpBarAngleSpeed, MaxJumpBarAngleSpeed);
		this.jumpBarAngleSpeed *= Mathf.Lerp(LowJumpBarAngleSpeedMultiply, 1F, jumpReadyPercent);

		// jumpUpDuration times currJumpUpSpeed equals jumpDistance, so this works out to the
		// charge fraction.
		this.jumpBarDuration = this.jumpUpDuration * currJumpUpSpeed / ALMENIXContainer.MaxJumpDistance;

		this.vec3JumpBarStartWorldPos.x = this.vec3Pos.x;
		this.vec3JumpBarStartWorldPos.y = this.vec3Pos.y;
		this.vec3JumpBarEndWorldPos.x = this.vec3Pos.x + this.jumpDistance;
		this.vec3JumpBarEndWorldPos.y = ALMENIXJumpDistanceBar.MinBottomPosY;
		// At takeoff, the bar is drawn straight from the character to the landing point at rest
		// height.
		ALMENIXUserContainer.Instance.jumpDistanceBar.SetStartEndPos(this.vec3JumpBarStartWorldPos, this.vec3JumpBarEndWorldPos, 0F);

		//Footprint
		ALMENIXUserContainer.Instance.footprint.SetParentCharacter();

		//Rotation
		int rotCount = (int)(this.jumpDistance / ALMENIXContainer.BlockSize);
		if(rotCount < 1)
			rotCount = 1;
		// This tween is not tracked by id, so only cancelling all tweens on the object stops it.
		LeanTween.value(this.gameObject, this.vec3LocalEulerAngles.z, (this.vec3LocalEulerAngles.z + (rotCount * 90F)), this.jumpUpDuration + this.jumpDownDuration).setEase(LeanTweenType.easeInQuad).setOnUpdate((float value) => { this.vec3LocalEulerAngles.z = value; transform.localEulerAngles = this.vec3LocalEulerAngles; });

		//Skybox
		ALMENIXSkybox.Instance.SetReversalPercent(jumpReadyPercent);

		//Sound
		DMSoundManager.Instance.PlaySoundTDJump(jumpReadyPercent);
	}

	void Update()
	{
		// Movement runs only in the PlayBegin and Play states.
		switch(DMGameManager.Instance.currGameState)
		{
			case DMGameState.PlayBegin:
			case DMGameState.Play:
			{
				if(this.isJumping)
				{
					UpdatePlayJump();
				}
				else
				{
					UpdatePlayRun();
				}
			}
			break;
		}
	}

	private void CalcJumpDistance()
	{
		// Charge grows only while the play-screen button is held, and stops at MaxJumpDistance.
		if(!LORVOVIOPlayScreenBtn.Instance.isPointerDown)
			return;

		if(this.jumpDistance >= ALMENIXContainer.MaxJumpDistance)
			return;

		//Start jump bar
		if(this.jumpDistance == 0F)
		{
			// The first frame of charging makes the bar visible.
			ALMENIXUserContainer.Instance.jumpDistanceBar.SetAlphaPercent(1F);
		}

		this.jumpDistance += JumpDistAddSpeed * Time.deltaTime;
		if(this.jumpDistance > ALMENIXContainer.MaxJumpDistance)
			this.jumpDistance = ALMENIXContainer.MaxJumpDistance;

		//Skybox
		ALMENIXSkybox.Instance.SetReversalPercent(this.jumpDistance / ALMENIXContainer.MaxJumpDistance);
	}

	private void UpdatePlayRun()
	{
		// Charging goes on while the character keeps rolling.
		CalcJumpDistance();

		this.tempRotAngle = this.rotSpeed * Time.deltaTime;
		// rollAngle adds up this frame's turn toward the next 90-degree step.
		this.rollAngle += this.tempRotAngle;

		//Rotation - Start
		if(this.rollAngle >= 90F)
		{
			// Any angle past 90 is dropped. The transform is snapped to an exact unit position and
			// a 90-degree multiple, which discards the drift left by RotateAround.
			this.rollAngle = 0F;
			++this.vec3Pos.x;
			transform.position = this.vec3Pos;
			this.vec3LocalEulerAngles.z += 90F;
			transform.localEulerAngles = this.vec3LocalEulerAngles;
			this.vec3PivotPoint.x = this.vec3Pos.x + 0.5F;

			//Sound
			DMSoundManager.Instance.PlaySoundTDStep(1F - 0.4F * (this.rotSpeed/MaxRotSpeed) - 0.4F * ALMENIXPlatformContainer.Instance.GetColumnMoveSpeedPercent());
			DMDailyChallengeManager.Instance.UpdateStep();
		}
		else
		{
			//Rotation - Rotate Around
			transform.RotateAround(this.vec3PivotPoint, this.vec3PivotAxis, this.tempRotAngle);
		}
		//Rotation - End

		//Jump Distance Bar
		if(this.jumpDistance > 0F)
		{
			// While charging, the bar follows the character and reaches jumpDistance ahead.
			this.vec3JumpBarStartWorldPos.x = transform.position.x;
			this.vec3JumpBarStartWorldPos.y = transform.position.y;
			this.vec3JumpBarEndWorldPos.x = transform.position.x + this.jumpDistance;
			this.vec3JumpBarEndWorldPos.y = ALMENIXJumpDistanceBar.MinBottomPosY;
			ALMENIXUserContainer.Instance.jumpDistanceBar.SetStartEndPos(this.vec3JumpBarStartWorldPos, this.vec3JumpBarEndWorldPos, 0F);
			ALMENIXUserContainer.Instance.jumpDistanceBar.SetAlphaPercent(1F);
		}
	}

	private void UpdatePlayJump()
	{
		// Horizontal speed in the air is a fixed 6 units per second, whatever the charge.
		this.vec3Pos.x += (12F * 0.5F) * Time.deltaTime;
		this.jumpTime += Time.deltaTime;
		if(this.jumpTime <= this.jumpUpDuration)
		{
			float jumpTimePercent = this.jumpTime / this.jumpUpDuration;
			// During the rise, the height eases out from rest to jumpDistance above it.
			this.vec3Pos.y = this.vec3InitPos.y + LeanTween.easeOutCirc(0F, this.jumpDistance, jumpTimePercent);
			// barMoveCoeff is a triangle that is 0 at takeoff, 1 at mid-rise and 0 at the peak,
			// scaled by 5 times the charge fraction; a quarter of the way up at full charge gives
			// 0.5 * 5 = 2.5.
			float barMoveCoeff = (jumpTimePercent * 2);
			if(barMoveCoeff > 1F)
				barMoveCoeff = 2F - barMoveCoeff;
			barMoveCoeff *= 5F * (this.jumpDistance / ALMENIXContainer.MaxJumpDistance);

			this.vec3JumpBarStartWorldPos.x = this.vec3Pos.x;
			this.vec3JumpBarStartWorldPos.y = this.vec3Pos.y;
			// The bar end moves left at columnMoveSpeed instead of staying fixed in world space.
			this.vec3JumpBarEndWorldPos.x -= (ALMENIXPlatformContainer.Instance.columnMoveSpeed) * Time.deltaTime;
			this.vec3JumpBarEndWorldPos.y = ALMENIXJumpDistanceBar.MinBottomPosY;
			ALMENIXUserContainer.Instance.jumpDistanceBar.SetStartEndPos(this.vec3JumpBarStartWorldPos, this.vec3JumpBarEndWorldPos, barMoveCoeff);
			// The bar end offset from the character is saved so the fall phase can spin it.
			this.vec3JumpBarEndRelativePos.x = this.vec3JumpBarEndWorldPos.x - this.vec3Pos.x;
			this.vec3JumpBarEndRelativePos.y = this.vec3JumpBarEndWorldPos.y - this.vec3Pos.y;

			//Skybox
			ALMENIXSkybox.Instance.SetReversalPercent(((this.jumpDistance - this.vec3Pos.y)/ ALMENIXContainer.MaxJumpDistance));
		}
		else
		{
			// This is the fall phase, and its time fraction runs from 0 to 1 over
			// jumpDownDuration.
			float jumpDownTimePercent = (this.jumpTime - this.jumpUpDuration) / this.jumpDownDuration;
			if(jumpDownTimePercent < 1F)
			{
				float pathCoeff = 0F;

				//Jump Height
				this.vec3Pos.y = this.vec3InitPos.y + LeanTween.easeInCubic(this.jumpDistance, 0F, jumpDownTimePercent);

				//Jump Dist
				if(jumpDownTimePercent < 0.25F)
				{
					// Across the four quarters of the fall, pathCoeff sweeps 0 to -1 to 0 to 1 to
					// 0, bending the bar one way and then the other.
					pathCoeff = LeanTween.easeOutCirc(0F, -1F, (jumpDownTimePercent * 4F));
				}
				else if(jumpDownTimePercent < 0.5F)
				{
					pathCoeff = LeanTween.easeInCirc(-1F, 0F, ((jumpDownTimePercent - 0.25F) * 4F));
				}
				else if(jumpDownTimePercent < 0.75F)
				{
					pathCoeff = LeanTween.easeInCirc(0F, 1F, ((jumpDownTimePercent - 0.5F) * 4F));
				}
				else
				{
					pathCoeff = LeanTween.easeInCirc(1F, 0F, ((jumpDownTimePercent - 0.75F) * 4F));
				}

				//Calc - Jump Bar
				this.vec3JumpBarStartWorldPos.x = this.vec3Pos.x;
				this.vec3JumpBarStartWorldPos.y = this.vec3Pos.y;
				// The saved offset turns by jumpBarAngleSpeed * deltaTime each frame. It is then
				// shortened by (1 - fraction), so the bar spins and shrinks to nothing at landing.
				this.vec3JumpBarEndRelativePos = Quaternion.AngleAxis(this.jumpBarAngleSpeed * Time.deltaTime, Vector3.forward) * this.vec3JumpBarEndRelativePos;
				ALMENIXUserContainer.Instance.jumpDistanceBar.SetStartEndPos(this.vec3JumpBarStartWorldPos, this.vec3JumpBarStartWorldPos + this.vec3JumpBarEndRelativePos * (1F - jumpDownTimePercent), pathCoeff);
			}
			else
			{
				// Landing snaps the character back to rest height and clears the jump state and
				// charge.
				this.vec3Pos.y = this.vec3InitPos.y;

				this.isJumping = false;
				this.jumpDistance = 0F;

				//Skybox
				ALMENIXSkybox.Instance.SetReversalPercent(0F);

				//Jump Distance Bar
				ALMENIXUserContainer.Instance.jumpDistanceBar.SetAlphaPercent(0F);

				//Sound
				DMSoundManager.Instance.PlaySoundTDLand();

				//Rotation
				this.rollAngle = 0F;
				// The run state continues from whatever angle the roll tween reached.
				this.vec3LocalEulerAngles = transform.localEulerAngles;

				//PivotPoint
				this.vec3PivotPoint.x = this.vec3Pos.x + 0.5F;

				//Footprint
				ALMENIXUserContainer.Instance.footprint.SetParentUser();

				//Calc
				LeanTween.cancel(this.gameObject, this.speedLeanTweenUniqueId);
				// After landing the ramp restarts from half speed. Its duration is cut in
				// proportion: 2 * (540 - 270) / 540 = 1 second.
				this.rotSpeed = 270F;
				this.speedLeanTweenUniqueId = LeanTween.value(this.gameObject, this.rotSpeed, MaxRotSpeed, RotSpeedUpDuration * (MaxRotSpeed - this.rotSpeed)/MaxRotSpeed).setEase(LeanTweenType.easeInCirc).setOnUpdate((float value) => { this.rotSpeed = value; }).uniqueId;
			}
		}

		//Real Move
		transform.position = this.vec3Pos;

		//ShadowProjector
		if(this.shadowProjector)
		{
			// Opacity falls linearly with height, and the size grows as opacity drops; at y = 7
			// the opacity is 0.5 and the size is lerp(1.5, 1, 0.5) = 1.25.
			float shadowOpacityCoeff = this.vec3Pos.y / this.MaxShadowDistance;
			if(shadowOpacityCoeff > 1F)
				shadowOpacityCoeff = 1F;
			else if(shadowOpacityCoeff < 0F)
				shadowOpacityCoeff = 0F;

			this.shadowProjector.ShadowOpacity = this.MaxShadowOpacity * (1F - shadowOpacityCoeff);
			this.shadowProjector.ShadowSize = 1F * Mathf.Lerp(this.MaxShadowSizeMultiplier, 1F, this.shadowProjector.ShadowOpacity);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		switch(other.gameObject.layer)
		{
			// Passing a Score-layer trigger adds one point and refreshes the best-score and
			// current-score displays.
			case (int)kALMENIXLayerMask.Score:
			{
				DMSoundManager.Instance.PlaySoundTDScore();

				//Data
				DMDataManager.Instance.AddCurrentScore(1);
				LORVOVIONaviContainer.Instance.bestScoreContainer.UpdateScore();

				//Canvas
				ALMENIXCanvas.Instance.currScore.UpdateScore();
			}
			break;

			// A Dead-layer trigger resets the skybox and hands off to the game manager's dead
			// state.
			case (int)kALMENIXLayerMask.Dead:
			{
				//Skybox
				ALMENIXSkybox.Instance.SetReversalPercent(0F);

				//Sound
				DMSoundManager.Instance.PlaySoundTDCharacterDeadCollision();

				DMGameManager.Instance.StartPlayDeadBeginState();
			}
			break;
		}
	}
}
