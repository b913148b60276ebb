/*
 * Share button for one destination chosen in the Inspector. It has the same flow as the GIF
 * container's native share.
 */
using UnityEngine;
using AppAdvisory.VSGIF;

public class LORVOVIOResultGIFShareIconBtn : MonoBehaviour
{
    public ShareType shareType;

    public void OnClick()
    {
        DMAnalyticsManager.Instance.ShareGIF(shareType.ToString());
        DMSoundManager.Instance.PlaySoundUIClickNormal();

        AppAdvisory.VSGIF.Record.DOShare(shareType);
        // This is the same 5 s half-black input block used by the container button.
        LORVOVIOScreenBlockBtn.Instance.Show(new Color(0, 0, 0, 0.5f), 5.0f);
    }
}
