/*
 * Counts countdownTimer down by frame time, shows it after a colon, and activates tenSec at 10
 * seconds left and fiveSec at 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public float countdownTimer;
	public Text timerText;
	public GameObject tenSec;
	public GameObject fiveSec;
	
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		countdownTimer -= Time.deltaTime;
		timerText.text = ":" + countdownTimer;

		if (countdownTimer <= 10) {
			tenSec.SetActive(true);
		}
		if (countdownTimer <= 5) {
			fiveSec.SetActive(true);
		}
	}
}
