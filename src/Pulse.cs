/*
 * Drives a pulsing Light: each fixed step counts up, and after more than 80 steps the range jumps
 * to 140, then shrinks 4 per step back to 7 while intensity fades toward 0.4.
 */
using UnityEngine;

public class Pulse : MonoBehaviour {

	public float spotSize;
	public float intensity;
	public const int intenseDropOff = 1;
	public const int minSpot = 7;
	public const int maxSpotSize = 140;
	public const int pulseTime = 80;
	public const float minIntense = .4f;

	public float pulse = 0f;
	// Use this for initialization
	void Start () {
		spotSize = minSpot;
		intensity = minIntense;
		pulse = 0;
	}
	
	void FixedUpdate () {
		pulse++;
		if (pulse > pulseTime) {
			spotSize = maxSpotSize;
			// With range 140 this gives 140/15 - 2, about 7.33, which then drops by a third per
			// step.
			intensity = (spotSize / 15) - 2;
			pulse = 0;
		} 
		if (spotSize > minSpot) {
			spotSize-= 4;
			if (spotSize < minSpot ) {
				spotSize = minSpot;
			}
			if (intensity > minIntense) {
				intensity-= (float)(intenseDropOff) / 3;
			} else {
				intensity = minIntense;
			}
		}
		GetComponent<Light> ().range = spotSize;
		GetComponent<Light> ().intensity = intensity;
	}

	void Update () {
	}
		
}
