/*
 * Static settings shared across scripts: starting lives, bot count and an ads flag.
 */
using UnityEngine;

public class ShowPanels : MonoBehaviour
{
	public static int maxLives = 3;
	public static int maxBots = 3;
	public static bool isAds = true;
}
