/*
 * Title showing continues used against the maximum. The maximum is written once in Awake, and the
 * used count is refreshed on each Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOResultContinueTitleBar : MonoBehaviour
{
	private Text currContinueCountText;

	private void Awake()
	{
		// Both labels sit under the "Continue Count" child, as "Max" and "Curr".
		Transform leftTf = transform.Find("Continue Count");
		Transform tf = leftTf.transform.Find("Max");
		Text text = tf.GetComponent<Text>();

		text.text = DMGameManager.MaxContinueCount.ToString();

		tf = leftTf.transform.Find("Curr");
		currContinueCountText = tf.GetComponent<Text>();
	}

    public void Show()
    {
		currContinueCountText.text = DMGameManager.Instance.continueCount.ToString();
    }
}
