/*
 * Tracks whether the play screen is pressed; Create clears the flag. Releasing the screen makes
 * the character jump, but only in the PlayBegin or Play state. A release in any other state only
 * clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LORVOVIOPlayScreenBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	protected static LORVOVIOPlayScreenBtn instance = null;

	public static LORVOVIOPlayScreenBtn Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public bool isPointerDown { get; private set; }

	public void Create()
	{
		isPointerDown = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		isPointerDown = true;
	}

	// Releasing the screen jumps as far as the hold charged
	public void OnPointerUp(PointerEventData eventData)
	{
		isPointerDown = false;

		switch (DMGameManager.Instance.currGameState)
		{
			case DMGameState.PlayBegin:
			case DMGameState.Play:
				ALMENIXUserContainer.Instance.character.Jump();
				break;
		}
	}
}
