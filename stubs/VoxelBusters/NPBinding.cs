// Stands in for VoxelBusters Native Plugins' entry points: NPBinding (the services the scripts call),
// NPSettings (the project's settings asset: the store's product list), the UI alert dialogs (reported
// "[alert] title / message", answered at once with their button) and Utility.RateMyApp's settings.
using System;
using VoxelBusters.NativePlugins;

public static class NPBinding
{
	public static readonly Billing									Billing					= new Billing();
	public static readonly GameServices								GameServices			= new GameServices();
	public static readonly NotificationService						NotificationService		= new NotificationService();
	public static readonly Sharing									Sharing					= new Sharing();
	public static readonly VoxelBusters.NativePlugins.UI.UI			UI						= new VoxelBusters.NativePlugins.UI.UI();
	public static readonly Utility									Utility					= new Utility();
}

public static class NPSettings
{
	public static readonly BillingSettings	Billing		= new BillingSettings();
}

namespace VoxelBusters.NativePlugins
{
	// The products registered in the project's settings (ids as DMIAPManager names them).
	public class BillingSettings
	{
		public BillingProduct[] Products = {
			new BillingProduct("jumpjumpcube.coin01", "1,000 Coins", 0.99f, true),
			new BillingProduct("jumpjumpcube.coin03", "4,000 Coins", 2.99f, true),
			new BillingProduct("jumpjumpcube.coin06", "10,000 Coins", 5.99f, true),
			new BillingProduct("jumpjumpcube.noads", "No Ads", 1.99f, false),
		};
	}

	public class Utility
	{
		public readonly RateMyApp RateMyApp = new RateMyApp();
	}

	// Only its settings are used: nothing asks it to show.
	public class RateMyApp
	{
		public readonly RateMyAppSettings m_rateMyAppSettings = new RateMyAppSettings();
	}

	public class RateMyAppSettings
	{
		public string Title, Message, RateItButtonText, RemindMeLaterButtonText, DontAskButtonText;
	}
}

namespace VoxelBusters.NativePlugins.UI
{
	public class UI
	{
		/// <summary>
		/// Calls back at once with the one button, as if tapped; VoxelBusters shows a native dialog
		/// and calls back only when the user taps.
		/// </summary>
		public void ShowAlertDialogWithSingleButton(string title, string message, string button, Action<string> onCompletion)
		{
			Stubs.Report.Line("alert", (title + " / " + message).Replace("\n", " "));
			if (onCompletion != null) onCompletion(button);
		}

		// Where an iPad popover would point: nothing to do here.
		public void SetPopoverPointAtLastTouchPosition()
		{
		}
	}
}
