/*
 * A static count shared across scripts; the tests reset it to zero.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
	public static int spawnCount;
}
