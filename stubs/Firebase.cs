// Stands in for Firebase (FirebaseApp's dependency check: always available) and Firebase Analytics:
// each logged event is reported "[analytics] <event> k=v k=v" with its parameters.
using System.Globalization;
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus { Available, UnavailableOther }

	public static class FirebaseApp
	{
		public static DependencyStatus CheckDependencies()	{ return DependencyStatus.Available; }
		public static Task FixDependenciesAsync()			{ return Task.CompletedTask; }
	}
}

namespace Firebase.Analytics
{
	public class Parameter
	{
		internal readonly string text;

		public Parameter(string name, string value)	{ text = name + "=" + value; }
		public Parameter(string name, long value)	{ text = name + "=" + value.ToString(CultureInfo.InvariantCulture); }
		public Parameter(string name, double value)	{ text = name + "=" + value.ToString("0.######", CultureInfo.InvariantCulture); }
	}

	public static class FirebaseAnalytics
	{
		public const string EventEcommercePurchase		= "ecommerce_purchase";
		public const string EventEarnVirtualCurrency	= "earn_virtual_currency";
		public const string EventSpendVirtualCurrency	= "spend_virtual_currency";

		// Collection is always on here.
		public static void SetAnalyticsCollectionEnabled(bool enabled)
		{
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			string line = name;
			foreach (Parameter p in parameters) line += " " + p.text;
			Stubs.Report.Line("analytics", line);
		}
	}
}
