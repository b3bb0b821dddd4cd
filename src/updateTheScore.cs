using UnityEngine;
using UnityEngine.UI;
public class updateTheScore : MonoBehaviour {

	private Text numScore;

	// Update is called once per frame
	void Update () 
	{
		if(numScore == null)
		{
			numScore = GetComponent<Text> ();		
		}
		// Rebuilt every frame so changes to ShowPanels.maxLives appear at once.
		numScore.text = "Confirm at " + ShowPanels.maxLives + " Lives!";
	}
}
