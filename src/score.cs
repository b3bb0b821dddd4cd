/*
 * Writes controllerManager's hsName and highScore into this object's Text each frame as the lowest
 * lives left, stopping once isDone is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class score : MonoBehaviour
{

	public static Text lowestScore;
	public static bool isDone;
	private int low;

	// Use this for initialization
	void Start () 
	{
		isDone = false;
		lowestScore = GetComponent<Text>();
		low = int.MaxValue;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Nothing is written while highScore is zero or below, or after isDone becomes true.
		if(controllerManager.highScore > 0 && low != controllerManager.highScore && !isDone)
		{
			lowestScore.text = "Lowest is: " + controllerManager.hsName + " with " + controllerManager.highScore.ToString() + " lives left!";
		}


	
	}
}
