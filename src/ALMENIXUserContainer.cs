/*
 * Single-instance holder for the player's character, footprint trail, jump distance bar and death
 * effect, each found as a named child. Create initialises the bar, then the footprint, then the
 * character, and points the camera at the character. The state methods pass along to the children.
 * The dead state plays the effect at the character's position, and after the effect's duration
 * FinishDeadEffect clears it and advances the game to the play-end state.
 */
using UnityEngine;

public class ALMENIXUserContainer : MonoBehaviour
{
	public static ALMENIXUserContainer Instance { get { return instance; } }
	protected static ALMENIXUserContainer instance = null;

	private ParticleSystem deadEffectPS = null;

	public ALMENIXCharacter character { get; private set; }
	public ALMENIXUserFootprint footprint { get; private set; }
	public ALMENIXJumpDistanceBar jumpDistanceBar { get; private set; }

	void Awake()
	{
		// A second copy destroys its own object and keeps the first instance.
		if(instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public void Create()
	{
		this.deadEffectPS = transform.Find("Dead Effect").GetComponent<ParticleSystem>();

		this.jumpDistanceBar = transform.Find("Jump Distance Bar").GetComponent<ALMENIXJumpDistanceBar>();
		this.jumpDistanceBar.Create();

		this.footprint = transform.Find("Footprint").GetComponent<ALMENIXUserFootprint>();
		this.footprint.Create();

		this.character = transform.Find("Character").GetComponent<ALMENIXCharacter>();
		this.character.Create();

		//Camera
		ALMENIXCamera.Instance.targetTrans = this.character.transform;

		//UI
		LORVOVIOCharacterScrollView.Instance.SetLastSelectedItem();
	}

	public void StartHomeBeginState()
	{
		character.StartHomeBeginState();
	}

	public void StartPlayBeginState()
	{
		character.StartPlayBeginState();
		footprint.StartPlayBeginState();

		// The bar is parked far off to the left at x = -100 and hidden until charging starts.
		this.jumpDistanceBar.SetStartEnd(-100F, 0.5F, -100F);
		this.jumpDistanceBar.SetAlphaPercent(0F);
	}

	public void StartPlayDeadBeginState()
	{
		character.StartPlayDeadBeginState();
		footprint.StartPlayDeadBeginState();

		//Jump Distance Bar
		this.jumpDistanceBar.SetAlphaPercent(0F);

		//Dead Effect
		this.deadEffectPS.transform.localPosition = this.character.transform.localPosition;
		this.deadEffectPS.Play();
		// FinishDeadEffect is called by name once the particle system's duration has passed.
		Invoke("FinishDeadEffect", this.deadEffectPS.duration);
	}

	public void StartPlayEndState()
	{
		footprint.StartPlayEndState();
	}

	public void StartResultBeginState()
	{
		character.StartResultBeginState();
	}

	private void FinishDeadEffect()
	{
		this.deadEffectPS.Stop();
		this.deadEffectPS.Clear();

		DMGameManager.Instance.StartPlayEndState();
	}
}
