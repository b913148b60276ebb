/*
 * Animates the skybox material: the top and bottom gradient colors drift between random targets,
 * each leg lasting 5 to 10 seconds, while the exponent ping-pongs between 1 and 2 over 3 seconds.
 * A coroutine sets the leg's start time, duration and end colors; Update reads those shared fields
 * each frame to interpolate, then SetColor pushes the result, partly inverted when reversalPercent
 * is above zero. The coroutine runs to its first wait inside Start, so duration is set before the
 * first Update.
 */
using UnityEngine;
using System.Collections;

public class ALMENIXSkybox : MonoBehaviour
{
	protected static ALMENIXSkybox instance = null;
	public static ALMENIXSkybox Instance
	{
		get { return ALMENIXSkybox.instance; }
	}

	void Awake()
	{
		if(ALMENIXSkybox.instance != null && ALMENIXSkybox.instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			ALMENIXSkybox.instance = this;
		}
	}
	
	void OnApplicationQuit()
	{
		ALMENIXSkybox.instance = null;    
	}

	public Material mat = null;
	public Material characterMaterial = null;
	private float duration  = 0f;
	private float startTime = 0f;
	private float percent   = 0f;

    private Color startTopColor = Color.white; 
	private Color startBtmColor = Color.black; 
    private Color endTopColor   = Color.white;
	private Color endBtmColor   = Color.black;
    public Color currentTopColor = Color.white;

    public float reversalPercent { get; private set; }

    void Start()
    {
        RenderSettings.skybox = mat;

        startTopColor = GetRandColor(true);

        endTopColor = GetRandColor(true);

		startBtmColor = GetRandColor(false); 

		endBtmColor   = GetRandColor(false);

		StartCoroutine("EnuUpdateColor");

		LeanTween.value(this.gameObject, 1f, 2.0f, 3.0f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong().setOnUpdate((value) => {
			mat.SetFloat("_Exponent", value);
		});
    }

    private Color GetRandColor(bool isTop)
    {
        Color randColor = Color.white;

		// Top colors get channels of at most 0.6 with one channel at 0; bottom colors get channels
		// between 0.25 and 1.0, so the bottom stays brighter. The switch picks which channel gets
		// which value.
		float maxValue    = isTop ? Random.Range(0.5f, 0.6f) : Random.Range(0.9f, 1.0f);
        float middleValue = isTop ? Random.Range(0.1f, 0.6f) : Random.Range(0.7f, 1.0f);
		float minValue    = isTop ? 0.0f : Random.Range(0.25f, 0.5f);
		switch(Random.Range(0,3)){
		case 0:
			randColor.r = isTop ? maxValue : maxValue * 0.9f;
			randColor.g = middleValue;
			randColor.b = minValue;
			break;
		case 1:
			randColor.r = middleValue;
			randColor.g = minValue;
			randColor.b = maxValue;
			break;
		default:
			randColor.r = minValue;
			randColor.g = isTop ? maxValue : maxValue * 0.7f;
			randColor.b = middleValue;
			break;
		}

        return randColor;
    }

    void Update()
    {
        // percent runs from 0 to 1 over a leg; Color.Lerp clamps it, so a frame that overshoots
        // before the coroutine resumes stays on the end color.
        percent = (Time.time - startTime) / duration;
        currentTopColor = Color.Lerp(startTopColor, endTopColor, percent);
		SetColor(currentTopColor, Color.Lerp(startBtmColor, endBtmColor, percent));

    }

    IEnumerator EnuUpdateColor()
    {
        while (true)
        {
            duration = UnityEngine.Random.Range(5f, 10f);

            startTime = Time.time;

            yield return new WaitForSeconds(duration);

            // Each new leg starts from the previous end colors, so the gradient never jumps.
            startTopColor = endTopColor;
			startBtmColor = endBtmColor;
            endTopColor   = GetRandColor(true);
			endBtmColor   = GetRandColor(false);
        }
    }

    private void SetColor(Color topColor, Color btmColor)
    {
        // Each channel moves toward its complement: at 0.5 every channel becomes 0.5 (flat grey),
        // and at 1 the color is fully inverted.
        if (reversalPercent > 0)
        {
            topColor.r = Mathf.Lerp(topColor.r, 1 - topColor.r, reversalPercent);
            topColor.g = Mathf.Lerp(topColor.g, 1 - topColor.g, reversalPercent);
            topColor.b = Mathf.Lerp(topColor.b, 1 - topColor.b, reversalPercent);

            btmColor.r = Mathf.Lerp(btmColor.r, 1 - btmColor.r, reversalPercent);
            btmColor.g = Mathf.Lerp(btmColor.g, 1 - btmColor.g, reversalPercent);
            btmColor.b = Mathf.Lerp(btmColor.b, 1 - btmColor.b, reversalPercent);
        }

        mat.SetColor("_Color2", topColor);
		mat.SetColor("_Color1", btmColor);
    }

    /// <summary>
    /// The new value takes effect on the next Update, when SetColor runs again.
    /// </summary>
    public void SetReversalPercent(float _reversalPercent)
    {
        reversalPercent = _reversalPercent;
    }
}
