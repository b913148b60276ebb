/*
 * Particle trail under the player. While running, it follows the character's x from the user
 * container; during a jump, it is reparented to the character. Jump calls SetParentCharacter, and
 * landing or play-end calls SetParentUser. Running particles have zero start speed and a
 * 0.5-second lifetime, while jump particles get a start speed up to 20 and a 1-second lifetime. At
 * the start of play, emission ramps in after the intro.
 */
using UnityEngine;

public class ALMENIXUserFootprint : MonoBehaviour
{
	private const float RunStartLifeTime = 0.5F;
	private const float JumpStartLifeTime = 1F;

	private Vector3 vec3LocalPos;
	private Vector3 vec3InitLocalPos;
	private Vector3 vec3InitLocalEulerAngles;

	private ParticleSystem footprintPS = null;
	private ParticleSystem.MainModule footprintPSMainModule;
	/// <summary>
	/// A copy of the start-speed curve; after it is edited it must be assigned back to the main
	/// module to take effect.
	/// </summary>
	private ParticleSystem.MinMaxCurve startSpeed;
	private ParticleSystem.EmissionModule footprintPSEmissionModule;

	public void Create()
	{
		this.vec3InitLocalPos = this.vec3LocalPos = transform.localPosition;
		this.vec3InitLocalEulerAngles = transform.localEulerAngles;

		this.footprintPS = GetComponent<ParticleSystem>();
		this.footprintPSMainModule = this.footprintPS.main;
		this.startSpeed = this.footprintPSMainModule.startSpeed;
		this.footprintPSEmissionModule = this.footprintPS.emission;
	}

	public void StartPlayBeginState()
	{
		this.footprintPSEmissionModule.rateOverTime = 0F;
		// Emission stays at 0 until PlayBegin's finish time plus 0.5 seconds, ramps to 50 over 2
		// seconds, and then jumps to 100 on completion.
		LeanTween.value(this.gameObject, 0F, 50F, 2F).setDelay(DMGameManager.Instance.GetGameStateFinishDuration(DMGameState.PlayBegin) + 0.5F).setOnUpdate((float value) => { this.footprintPSEmissionModule.rateOverTime = value; }).setOnComplete(() => { this.footprintPSEmissionModule.rateOverTime = 100F; });

		this.footprintPS.Play(true);
	}

	public void StartPlayDeadBeginState()
	{
		this.footprintPS.Stop(true);
	}

	public void StartPlayEndState()
	{
		footprintPS.Clear(true);
		transform.localPosition = this.vec3LocalPos = this.vec3InitLocalPos;

		SetParentUser();
	}

	void Update()
	{
		switch(DMGameManager.Instance.currGameState)
		{
			case DMGameState.PlayBegin:
			case DMGameState.Play:
			{
				UpdatePlay();
			}
			break;
		}
	}

	private void UpdatePlay()
	{
		// While jumping, the trail is a child of the character and moves with it.
		if(ALMENIXUserContainer.Instance.character.isJumping)
			return;

		// The x offset from Create is kept relative to the character's world x.
		this.vec3LocalPos.x = this.vec3InitLocalPos.x + ALMENIXUserContainer.Instance.character.GetPosX();
		transform.localPosition = this.vec3LocalPos;
	}

	public void SetParentUser()
	{
		transform.parent = ALMENIXUserContainer.Instance.transform;
		// The rotation from Create is restored, because riding the rolling character during the
		// jump may have changed it.
		transform.localEulerAngles = this.vec3InitLocalEulerAngles;

		this.startSpeed.constantMax = 0F;
		this.footprintPSMainModule.startSpeed = this.startSpeed;
		this.footprintPSMainModule.startLifetime = RunStartLifeTime;
	}

	public void SetParentCharacter()
	{
		transform.parent = ALMENIXUserContainer.Instance.character.transform;

		this.startSpeed.constantMax = 20F;
		this.footprintPSMainModule.startSpeed = this.startSpeed;
		this.footprintPSMainModule.startLifetime = JumpStartLifeTime;
	}
}
