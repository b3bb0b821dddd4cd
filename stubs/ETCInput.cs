// Stand-in for Easy Touch Controls' ETCInput: a touch button pressed here is down for the next frame.
using System.Collections.Generic;

public static class ETCInput
{
	internal static readonly HashSet<string> down = new HashSet<string>();

	public static void Press(string buttonName) => down.Add(buttonName);
	public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
}
