// Stand-in for Unity Ads: no ad service here; an ad shown is a printed line.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId) => initialized = true;
		public static bool IsReady() => initialized;
		public static void Show() => System.Console.WriteLine("ad shown");
	}
}
