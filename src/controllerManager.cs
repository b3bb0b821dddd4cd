using UnityEngine;

public class controllerManager : MonoBehaviour
{
	// The fewest lives left among the opponents, and whose they are.
	public static int highScore = int.MaxValue;
	public static string hsName;
}
