using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Player: the same steering as MenuMovement, plus a countdown, score display, food placement and
/// restart.
/// </summary>
public class PlayerMovement : MonoBehaviour {

   	public GameObject[] foods;
	public float speed;						// magnitude of movement
	public float oldAngle;					// last angle
	public float angle;						// current angle

	// consts
	public const float defaultSpeed = 0.03125f;
	public const float deceleration = 0.001953125f;
	public const float topForward = 0.125f;
	public const float topBack = -0.0625f;
	public const float turnSpeed = 3f;

	public const int maxFoods = 10;			// how many children are foods
	public const int startTime = 15;

	public float timeToStart;				// before started
	public bool started;					// has left path
	public bool isDead;						// died

	public int score;						// score number
	public float timeLeft;

	public bool moving;						// moving?

	//--- displayed UI Text
	public Text timer;						// timer text
	public Text scoreBoard;					// score text

	public Animator charAnim;				// animation

	Dictionary<string, int> Feet = new Dictionary<string, int>();
	
	// first and only after loading
	void Start () 
	{
		timeLeft = startTime;
		timeToStart = 3f;
		score = 0;

		isDead = false;
		started = false;

		// starts moving right
		angle = 90f;

		// reading which foot is moving
		Feet.Add ("Left", 0);
		Feet.Add ("Right", 0);
		moving = false;

		//--- speed movement and holder for it
		speed = 0f;

		// setting up the food items
		SettingUpFood();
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
				// From defaultSpeed, reaching topForward at 2/512 per step takes 24 steps.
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
		transform.rotation = Quaternion.RotateTowards (fromQuat, toQuat, 180 * Time.deltaTime);

		// keep animation aligned with the body
		GameObject animation = transform.FindChild ("Char_anim").gameObject;
		animation.transform.localRotation = Quaternion.identity;
					
		// speed of time and UI
		timer = GameObject.Find("Timer").GetComponent<Text>();
		timeLeft -= Time.deltaTime;
		// The clock counts down only while started and alive. Each PickUpFood call adds 4 s.
		if(timeLeft < 0)
		{
			isDead = true;
		}
		// For example, 12.346 shows as "Time: 12.35 sec.".
		timer.text = string.Format("Time: {0:0.00} sec.", timeLeft);

		// show score
		scoreBoard = GameObject.Find("Scrumptious").GetComponent<Text>();
		scoreBoard.text = "Score:" + score + ".";
		} // if see started end
		else if(!isDead)// if not started
		{
			timeToStart -= Time.deltaTime;
			if(timeToStart < 0)
			{
				started = true;
				charAnim.SetTrigger("startWalk");
            }
		}


	} // fixed update

	// to read buttons
	void Update()
	{
		if(Input.GetButtonDown("Restart"))
		{
			// The scene must be in the build under exactly this name.
			SceneManager.LoadScene("NewSteve");
		}
		// READ BUTTONS -- that out of the way
		// 1- left leg and right leg use buttons as -1,0,1
		Feet ["Left"] = (int)Input.GetAxis("LeftLeg");
		Feet ["Right"] = (int)Input.GetAxis("RightLeg");

		// Feet is a dictionary that I 
		// made up to call the values left = -1, right = 1
		// and 0 = when stationary. That way I could get rid of 
		// ha ha..literally huge if statements.

		if(Feet["Right"] == 0)
		{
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

	void SettingUpFood()
	{
		// The order of the returned objects is not guaranteed. Each food's first child is the part
		// that gets shown or hidden.
		foods = GameObject.FindGameObjectsWithTag ("Food");

		// set all falses
		foreach (GameObject food in foods)
		{
			food.transform.GetChild (0).gameObject.SetActive(false);
		}

		// set active for first food
		int i = Random.Range (1, 9);
		foods [i].transform.GetChild (0).gameObject.SetActive (true);

		// set new active element
		PickNextFood(1);
	}

	void PickNextFood(int start = 0)
	{
		// Indices 9 and above are never chosen.
		int i = Random.Range (start, 9);

		// find a food that is not active yet
		bool gotActive = false;
		// Needs at least one inactive food in start..8; otherwise this loop never ends.
		while (!gotActive)
		{
			gotActive = !foods [i].transform.GetChild (0).gameObject.activeSelf;
			
			// used for revalidating active foods
			if (!gotActive)
			{
				i = Random.Range (start, 9);
			}
		}// while loop end

		foods [i].transform.GetChild (0).gameObject.SetActive (true);
	}

	public void PickUpFood(int newScore)
	{
		// new score, 
		score += newScore;

		// more time
		timeLeft += 4f;
	}


	// collide with "dead" trigger objects
	void OnTriggerEnter (Collider other)
	{
		// if Game Object is "Obstacle" tag,
		if(other.gameObject.tag == "Obstacle")
		{
					// Requires an AudioSource on this object.
					GetComponent<AudioSource>().Play();
			speed = 0;
			charAnim.SetTrigger("turtle");
			isDead = true;
		}
	}
} // class end
