using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Menu walker: the same leg steering as PlayerMovement, but with no food, timer, score display or
/// restart.
/// </summary>
public class MenuMovement : MonoBehaviour {

	public GameObject[] foods;
    
	public float speed;						// magnitude of movement
	public float oldAngle;					// last angle
	public float angle;						// current angle

	// consts
	public const float defaultSpeed = 0.03125f;
	/// <summary>
	/// This is 1/512 per fixed step, and defaultSpeed is 1/32, so easing from 0 takes 16 steps. All
	/// these values are powers of two, so the sums stay exact.
	/// </summary>
	public const float deceleration = 0.001953125f;
	public const float topForward = 0.125f;
	public const float topBack = -0.0625f;
	public const float turnSpeed = 3f;

	public const int maxFoods = 10;			// how many children are foods
	public const int startTime = 15;		// time started with

	public float timeToStart;				// before started
	public bool started;					// has left path
	public bool isDead;						// died

	public int score;						// score number
	public float timeLeft;                  // time left

	public bool moving;						// moving?

	//--- displayed UI Text
	public Text timer;						// timer text
	public Text scoreBoard;					// score text

	public Animator charAnim;				// animation

	Dictionary<string, int> Feet = new Dictionary<string, int>();
	
	// first and only after loading
	void Start () 
	{
		// starting time
		timeLeft = startTime;
		timeToStart = 3f;
		score = 0;

		isDead = false;
		started = false;

		// starts moving right
		angle = 0f;

		// reading which foot is moving
		Feet.Add ("Left", 0);
		// Add throws if the key already exists, so Start must run only once on each instance.
		Feet.Add ("Right", 0);
		moving = false;

		//--- speed movement and holder for it
		speed = 0f;
	}

	void FixedUpdate()
	{
		if(started && !isDead)
		{

		oldAngle = angle;

		// no buttons shift to default:
		if (Feet ["Left"] == 0 && Feet ["Right"] == 0)
		{
			//---- FORWARD / BACKWARDS / STOP -------------------------------------------

			// if speed is below set speed, add
			if(speed< defaultSpeed)
			{
				// Snap when within one step, so speed settles exactly on defaultSpeed instead of
				// stepping past it.
				if (defaultSpeed - speed < deceleration)
				{
					speed = defaultSpeed;
				}
				else
				{
					speed += deceleration;
				}
			}
			// above, subtract
			else if(speed > defaultSpeed)
			{
				if (speed - defaultSpeed < deceleration)
				{
					speed = defaultSpeed;
				}
				else
				{
					speed -= deceleration;
				}
			}


		}

		// if any left or right button are pressed---
		// look above for left/right more explanation
		else
		{
			if(Feet ["Left"] > 0 && Feet ["Right"] > 0)
			{
				//---- FAST SPEED -------------------------------------------
				speed += deceleration * 2;
				if (speed > topForward)
				{
					speed = topForward;
				}
			}
			else if(Feet ["Left"] < 0 && Feet ["Right"] < 0)
			{
				//---- BACK SPEED -------------------------------------------

				speed -= deceleration * 2;
				if (speed < topBack)
				{
					speed = topBack;
				}
			}
			else if(Feet ["Left"] > 0)
			{
				// Opposite legs turn at double rate and halt forward motion.
				if(Feet ["Right"] < 0)
				{
					//---- 180 TURNING (Z here) -------------------------------------------
					angle -= turnSpeed * 2;

					// stop movement
					speed = 0;
				}
				// a little turn left
				else
				{
					//---- TURNING -------------------------------------------
					angle -= turnSpeed;
				}
			}
			else if(Feet ["Left"] < 0)
			{
				if(Feet ["Right"] > 0)
				{
					//---- 180 TURNING (Z here) -------------------------------------------
					angle += turnSpeed * 2;

					// stop movement
					speed = 0;
				}
				// a little turn right
				else
				{
					//---- TURNING -------------------------------------------
					angle += turnSpeed;
				}
			}
			else if (Feet ["Left"] == 0)
			{
				if(Feet ["Right"] > 0)
				{
					//---- TURNING -------------------------------------------
					angle += turnSpeed;
				}

				// a little turn right
				else
				{
					//---- TURNING -------------------------------------------
					angle -= turnSpeed;
				}
			}

			// _____NOTE: if left and right are both 0 nothing happens

		} // if-else button pressing end


		// snap to view exactly
		if (angle > 360f)
		{
			// One correction is enough because angle changes by at most 6 per step.
			angle -= 360;
		}
		else if (angle < 0f)
		{
			angle += 360;
		}


		//---- EXECUTION OF MOVEMENT ------------------------------------		
		// movement forward/backward by speed
		transform.position += (transform.forward * speed);

		// rotate body
		Quaternion fromQuat = transform.rotation; // starting position	
		Quaternion toQuat = Quaternion.AngleAxis (-angle, Vector3.up);
		// Turning is capped at 180 degrees per second, so the body lags behind angle. Movement
		// above uses the current forward, not angle.
		transform.rotation = Quaternion.RotateTowards (fromQuat, toQuat, 180 * Time.deltaTime);

		// keep animation aligned with the body
		GameObject animation = transform.FindChild ("Char_anim").gameObject;
		// Reset every step so the child's rotation always follows the body's heading.
		animation.transform.localRotation = Quaternion.identity;
		} // if see started end
		else if(!isDead)// if not started
		{
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the start delay is 3
            // seconds of game time.
            timeToStart -= Time.deltaTime;
            if (timeToStart < 0)
            {
                started = true;
                charAnim.SetTrigger("startWalk");
            }
        }


	} // fixed update

	// to read buttons
	void Update()
	{
		// READ BUTTONS -- that out of the way
		// 1- left leg and right leg use buttons as -1,0,1
		Feet ["Left"] = (int)Input.GetAxis("LeftLeg");
		// The cast truncates toward zero, so a partial axis value such as 0.7 becomes 0. Only full
		// deflection counts.
		Feet ["Right"] = (int)Input.GetAxis("RightLeg");

		// Feet is a dictionary that I 
		// made up to call the values left = -1, right = 1
		// and 0 = when stationary. That way I could get rid of 
		// ha ha..literally huge if statements.

		if(Feet["Right"] == 0)
		{
			// These triggers are set again on every frame.
			charAnim.SetTrigger("rightSlow");
		}
		else
		{
			charAnim.SetTrigger("rightFast");
		}
		
		if(Feet["Left"] == 0)
		{
			charAnim.SetTrigger("leftSlow");
		}
		else
		{
			charAnim.SetTrigger("leftFast");
		}
	}

	// collide with "dead" trigger objects
	void OnTriggerEnter (Collider other)
	{
		// if Game Object is "Obstacle" tag,
		if(other.gameObject.tag == "Obstacle")
		{
			speed = 0;
			charAnim.SetTrigger("turtle");
			// Setting isDead skips the movement branch from now on.
			isDead = true;
		}
	}
} // class end
