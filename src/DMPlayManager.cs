using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DMPlayManager : MonoBehaviour {

	private const float DeadDuration								= 2f;

	protected static DMPlayManager instance 						= null;

	public int wave													= 0; // for Analytics

	// Initialize
	/***

	@Item - Accessor ( Getter )

	***/
	public static DMPlayManager Instance {
		get {
			return instance;
		}
	}

	/***

	@Item - Unity Game Object Events ( Awake / OnApplicationQuit )

	***/
	void Awake() {
		if(instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
	}
		
	void OnApplicationQuit() {
		instance = null;
	}

	public void Create () {
		
	}

	/***

	@Item - DM State Function
	Home - Home
	     > Play

	Play - Wave
	     > Dead

	Dead - WaveEnd
		 > Home
		 > Play

	***/
	public void StartHomeBeginState () {
		// The wave counter restarts at 1 on returning home. It is used only for analytics.
		wave = 1;
	}

	/***

	@Item - DM State Function
	Home - Home
	     > Play

	Play - Wave
	     > Dead

	Dead - WaveEnd
		 > Home
		 > Play

	***/
	public void StartPlayBeginState () {
		
	}

	public void StartPlayState () {
		StartPlayWaveBeginState ();
	}

	public void StartPlayDeadBeginState () {
		// This stops a pending delayed wave start so no wave begins after death. It is stopped by
		// name to match the StartCoroutine string.
		StopCoroutine ("EnuStartPlayWaveBeginState");
	}

	public void StartPlayWaveBeginState () {
		if (DMGameManager.Instance.currGameState != DMGameState.Play) {
			return;
		}

		ALMENIXContainer.Instance.StartPlayWaveBeginState ();
	}

	public void StartPlayWaveEndState () {
		wave++;
		
		ALMENIXContainer.Instance.StartPlayWaveEndState ();
		// The next wave starts after 0.5 s. StartPlayWaveBeginState rechecks that the game is
		// still in Play.
		StartCoroutine ("EnuStartPlayWaveBeginState");
	}

	IEnumerator EnuStartPlayWaveBeginState () {
		yield return new WaitForSeconds (0.5f);

		StartPlayWaveBeginState ();
	}
}
