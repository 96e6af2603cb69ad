/*
 * Counts real elapsed time while running and shows it as minutes.seconds in a UI Text;
 * startCounting and stopCounting pause and resume without resetting, and only Start resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossTimeCounter : MonoBehaviour
{
	public Text timeText;
	private float timeCounter;

	private bool running;
	// Use this for initialization
	public void Start ()
	{
		timeCounter = 0;
		timeText.text = "00.00";
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (running) {
			if (!ZalroTor.instance.paused) {
				// Unscaled time ignores Time.timeScale, and nothing is added while
				// ZalroTor.instance.paused is set.
				timeCounter += Time.unscaledDeltaTime;
				timeText.text = convertCounterToString (timeCounter);
			}
		}
	}

	public string convertCounterToString (float counter)
	{
		// For 125.7 seconds this gives 2 minutes and floor(5.7) = 5 seconds, formatted "02.05",
		// with fractions of a second dropped.
		var startMin = Mathf.Floor (counter / 60);
		var minConverted = startMin.ToString ("00");
		var preText = Mathf.Floor (counter - (60 * startMin)).ToString ("00");

		return minConverted + "." + preText;
	}

	public void startCounting ()
	{
		running = true;
	}

	public void stopCounting ()
	{
		running = false;
	}

	public float getTime ()
	{
		return timeCounter;
	}

	public string getTimeString ()
	{
		return convertCounterToString (timeCounter);
	}
}
