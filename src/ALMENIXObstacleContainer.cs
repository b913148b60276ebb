/*
 * Pools one column of 13 obstacle blocks stacked vertically and moves it onto a platform column
 * each time it is shown, opening a gap that gets shorter the more columns have been shown. Create
 * builds the pool, sizes the Score capsule to the full stack, creates the coin container and
 * starts hidden. Show randomizes which blocks appear, cuts the gap, may place a coin in it and
 * scales the column in. Hide either deactivates at once or shrinks the blocks first and then
 * resets them. showCount carries difficulty between shows and is reset on entering home.
 */
using UnityEngine;
using System.Collections.Generic;

public class ALMENIXObstacleContainer : MonoBehaviour
{
	protected static ALMENIXObstacleContainer instance = null;
	public static ALMENIXObstacleContainer Instance
	{
		get { return ALMENIXObstacleContainer.instance; }
	}
	
	void Awake()
	{
		if(ALMENIXObstacleContainer.instance != null && ALMENIXObstacleContainer.instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			ALMENIXObstacleContainer.instance = this;
		}
	}
	
	void OnApplicationQuit()
	{
		ALMENIXObstacleContainer.instance = null;    
	}

	private ALMENIXPlatformColumn parentPlatformColumn = null;

	private List<ALMENIXObstacle> lObstacle = new List<ALMENIXObstacle>(MaxObstacleCount);

	private const int MaxObstacleCount = 13;
	private int showCount = 0;

	private Vector3 vec3Pos = new Vector3(0f, 1f, 0f);
	private Vector3 vec3ShowScale = Vector3.one;
	private Vector3 vec3HideScale = Vector3.zero;
	private Vector3 vec3ObsScale  = new Vector3(0.85f, 0.85f, 0.85f);
	private const int MinObstacleHideCount = 2;
	private const int InitObstacleHideCount = 6;

	public void Create()
	{
		Object obj = Resources.Load("Prefabs/TD/Obstacle");
		ALMENIXObstacle almenixObstacle = null;
		Vector3 vec3LocalPos = Vector3.zero;
		for(int i = 0; i < MaxObstacleCount; i ++)
		{
			almenixObstacle = (Instantiate(obj) as GameObject).GetComponent<ALMENIXObstacle>();
			almenixObstacle.transform.parent = transform;

			// Block i sits at height i * BlockSize, so indices 0 to 12 map to y 0 to 12.
			vec3LocalPos.y = i * ALMENIXContainer.BlockSize;
			almenixObstacle.transform.localPosition = vec3LocalPos;
			almenixObstacle.Create();
			almenixObstacle.SetScale(vec3ObsScale);

			lObstacle.Add(almenixObstacle);
		}

		CapsuleCollider capsuleCollider = transform.Find("Score").GetComponent<CapsuleCollider>();
		// Height 13 with center y 6.5 makes the capsule reach from the column base to its top.
		capsuleCollider.height = MaxObstacleCount * ALMENIXContainer.BlockSize;
		Vector3 vec3CCPos = capsuleCollider.center;
		vec3CCPos.y = capsuleCollider.height * 0.5f;
		capsuleCollider.center = vec3CCPos;

		ALMENIXCoinContainer.Instance.Create();

		Hide(false);
	}

	public void StartHomeBeginState()
	{
		showCount = 0;
	}

	public void StartResultBeginState()
	{
		Hide(true);
	}

	public void Show(ALMENIXPlatformColumn _parentPlatformColumn)
	{
		gameObject.SetActive(true);

		// No random blocks for the first 10 shows, then showCount / 50 capped at 1; since the roll
		// is in 0 to 2, the chance a block shows is percent / 2, e.g. showCount 25 gives 0.5 and a
		// 25% chance.
		float percent = showCount < 10 ? 0f : showCount / 50f;
		if(percent > 1f)
		{
			percent = 1f;
		}

		for(int i = 0; i < lObstacle.Count; i ++)
		{
			lObstacle[i].Show(Random.Range(0f, 2f) < percent);
		}

		parentPlatformColumn = _parentPlatformColumn;
		transform.parent = parentPlatformColumn.transform;

		vec3Pos.x = 0;
		transform.localPosition = vec3Pos;

		// The first show opens an 11-block gap. Later shows use 6 minus showCount / 5 (integer
		// division), floored at 2, plus 0 or 1 because the integer Random.Range excludes its upper
		// bound; e.g. showCount 12 gives 6 - 2 = 4, then 4 or 5.
		int maxHideCount = 11;
		if(showCount > 0)
		{
			maxHideCount = InitObstacleHideCount - (showCount / 5);
			if(maxHideCount < MinObstacleHideCount)
			{
				maxHideCount = MinObstacleHideCount;
			}
			maxHideCount = maxHideCount + Random.Range(0, 2);
		}
		
		// startIndex is 1 to 12 - maxHideCount, so the last hidden index is at most 11 and indices
		// 0 and 12 are never part of the gap; with a gap of 11, startIndex is always 1 and blocks
		// 1 to 11 are hidden.
		int startIndex = Random.Range(1, MaxObstacleCount - maxHideCount);

		for(int i = startIndex; i < startIndex + maxHideCount; i ++)
		{
			lObstacle[i].Hide();
		}

		// After 30 shows, one extra block below the gap is hidden, picked from 1 to startIndex -
		// 2.
		if(showCount > 30 && startIndex > 3)
		{
			startIndex = Random.Range(1, startIndex - 1); 
			lObstacle[startIndex].Hide();
		}


		int coinIndex = -1;
		// Up to three tries to land on a hidden index from 1 to 12; if all three hit shown blocks,
		// no coin appears this time.
		for(int i = 0; i < 3; i ++)
		{
			coinIndex = Random.Range(1, MaxObstacleCount);
			
			if( ! lObstacle[coinIndex].IsShown())
			{
				ALMENIXCoinContainer.Instance.coin.Show(coinIndex);
				break;
			}
		}

		// animated
		transform.localScale = vec3HideScale;
		// scale tween
		LeanTween.scale(gameObject, vec3ShowScale, 1f).setEase(LeanTweenType.easeOutCirc);


		// Incremented last, so the first show after a reset runs with showCount 0.
		showCount ++;
	}

	public ALMENIXPlatformColumn GetParentPlatformColumn()
	{
		return parentPlatformColumn;
	}

	public void Hide(bool withAni)
	{
		// Stops any scale-in or shrink still running on this object before changing its state.
		LeanTween.cancel(gameObject);

		parentPlatformColumn = null;

		if( ! withAni)
		{
			ALMENIXCoinContainer.Instance.coin.Hide();

			gameObject.SetActive(false);
		}
		else
		{
			
			int obsIndex;

			Vector3 vec3Scale = vec3ObsScale;

			// The blocks shrink from 0.85 to 0 over 0.3 s; on completion each is reset to 0.85 and
			// hidden, so the next Show starts from normal size.
			LeanTween.value(gameObject, vec3ObsScale.x, 0f, 0.3f).setEase(LeanTweenType.easeInQuad).setOnUpdate((value) => {
				vec3Scale.x = vec3Scale.y = vec3Scale.z = value;

				for(obsIndex = 0; obsIndex < lObstacle.Count; obsIndex ++)
				{
					lObstacle[obsIndex].SetScale(vec3Scale);
				}

			}).setOnComplete(() => {
				
				ALMENIXCoinContainer.Instance.coin.Hide();
				
				gameObject.SetActive(false);

				for(obsIndex = 0; obsIndex < lObstacle.Count; obsIndex ++)
				{
					lObstacle[obsIndex].SetScale(vec3ObsScale);
					lObstacle[obsIndex].Hide();
				}
			});
		}
	}
}
