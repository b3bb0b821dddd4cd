using UnityEngine;
using UnityEngine.UI;
public class updateNumBots : MonoBehaviour {

	private Text numbots;

	// Update is called once per frame
	void Update () 
	{
		if(numbots == null)
		{
			numbots = GetComponent<Text> ();		
		}
		// Rebuilt every frame so changes to ShowPanels.maxBots appear at once.
		numbots.text = "Confirm at " + ShowPanels.maxBots + " Bots!";
	}
}
