/*
 * Opens the settings panel, or plays the warning sound if it is already shown.
 */
using UnityEngine;

public class LORVOVIOSettingsBtn : MonoBehaviour 
{

	public void OnClick()
	{
		// Returning early keeps a second tap from hiding panels while settings is already open.
		if (LORVOVIOSettingsPanel.Instance.isShown)
		{
			DMSoundManager.Instance.PlaySoundUIClickWarning();
			return ;
		}
		
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		// False hides the current top panel without removing it from the shown-panel stack.
		LORVOVIOContainer.Instance.HideLastShownScenePanel (false);
		
		LORVOVIOSettingsPanel.Instance.Show ();
	}
	
}
