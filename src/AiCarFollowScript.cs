/*
 * Drives a car along two rings of waypoints: the inner ring in target and the outer ring in
 * targetOuter. Each waypoint's GameObject name is its integer index into both arrays. LateUpdate
 * moves the car forward at a speed that ramps with level time and turns it toward currentTarget.
 * Once the car is within 0.2 units of that waypoint, it moves on to the next one: the player goes
 * up the indices and other cars go down. A tap while Communicator's gameState is 1 switches the
 * player's lane, and OnCollisionEnter ends the run on a crash between differently tagged cars,
 * saving the best lap count and setting gameState to 2.
 */
using UnityEngine;
using Chartboost;

public class AiCarFollowScript : MonoBehaviour 
{
	private Communicator stats;
	public Transform[] target;
	public Transform[] targetOuter;
	private Transform currentTarget;
	public float damping = 6.0f;
	public bool smooth = true;
	public bool isInner = true;
	public bool isPlayer = true;
	public float vel;
	public GameObject particle;
	public GameObject explode;
	
	public AudioClip laneChange;
	public AudioClip blast;
	
	public float radius = 5F;
    public float power = 10F;
    public GameObject addViewer;
    
    /// <summary>
    /// Once set, this stops forward motion and makes later collisions do nothing.
    /// </summary>
    public bool isDestroyed;


	// Use this for initialization
	void Start () 
	{
		// Only the object tagged AI_1 counts tries, so each scene load adds one try, which
		// OnCollisionEnter uses to pace interstitial ads.
		if(this.gameObject.tag == "AI_1")
		{
			PlayerPrefs.SetInt("tries",PlayerPrefs.GetInt("tries")+1);
			PlayerPrefs.Save();
			CBBinding.cacheInterstitial("Default");
		}
		stats = Communicator.GetInstance();

		if(isPlayer)
		{
			currentTarget = target[0];
			
		}
		else if(!isPlayer)
		{
			currentTarget=target[target.Length-1];
			 
		}


		
		// Rotation comes only from LateUpdate's steering, so physics must not spin the car.
		if(rigidbody)
			rigidbody.freezeRotation = true;
		
	}
	
	// Update is called once per frame
	void Update () 
	{

		
	}
	
	void LateUpdate()
	{   
		{
			if(isPlayer == true)
			{
				if(stats.gameState == 1)
				{
					if(Input.GetMouseButtonUp(0))
					{
						audio.PlayOneShot(laneChange);
						if(isInner)
						{
							transform.Translate(-0.3f, 0, 0, Space.Self);
							// Waypoint names double as indices, so the same position on the outer
							// ring is chosen, and the -0.3 local x shift moves the car sideways to
							// match.
							currentTarget = targetOuter[int.Parse(currentTarget.gameObject.name)];
							isInner = false;
						
						}
						else if(!isInner)
						{
							transform.Translate(0.3f, 0, 0, Space.Self);
							currentTarget = target[int.Parse(currentTarget.gameObject.name)];
							isInner = true;
							
						}
					}
				}
			}
			if(!isDestroyed)
				transform.Translate(0, 0, vel * Time.deltaTime, Space.Self);
			
			
			if(((Time.timeSinceLevelLoad*0.0167f)+3.5f) < 1.0f)
			{
				vel = 1.0f;
				if(!isInner)
				{
					vel = (vel*0.1f)+vel;
				}
			}
			
			// Speed is recomputed from level time until it reaches 7, then held there: at 20 s it
			// is 20*0.0767+3.5, about 5.03.
			if(vel < 7.0f)
			{
				vel = (Time.timeSinceLevelLoad*0.0767f)+3.5f;
			}
			else
				vel = 7.0f;

			// The outer lane runs 10% faster, so 5.03 becomes about 5.53, and this boosted value
			// is what the check above sees next frame.
			if(!isInner)
			{
				vel = (vel*0.1f)+vel;
			}
			
			// Faster cars turn harder: at vel 5, damping is 16, so with a 1/60 s frame Slerp
			// covers about 27% of the remaining angle.
			damping = vel*3.2f;


			if (currentTarget)
			{
      			if (smooth)
      			{
		        // Look at and dampingly rotate towards the target
      				Quaternion rotation = Quaternion.LookRotation(currentTarget.position - transform.position);
					transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
				}
				else
				{
					transform.LookAt(currentTarget);
				}
			}

			if(isPlayer)
			{
				if(isInner)
				{
					if(Vector3.Distance(this.transform.position,currentTarget.position)<0.2f)
					{
						
						// Reaching the last index wraps back to waypoint 0 of the current lane.
						if(int.Parse(currentTarget.gameObject.name)+1 == target.Length)
						{
							currentTarget = target[0];
						}
						else
							currentTarget = target[int.Parse(currentTarget.gameObject.name)+1];
						
						
					}
				}
				else if(!isInner)
				{
					if(Vector3.Distance(this.transform.position,currentTarget.position)<0.2f)
					{
						
						if(int.Parse(currentTarget.gameObject.name)+1 == target.Length)
						{
							currentTarget = targetOuter[0];
						}
						else
							currentTarget = targetOuter[int.Parse(currentTarget.gameObject.name)+1];
				
				
					}
				}
			}
			else if(!isPlayer)
			{
				// The lane is re-chosen on every frame that the target is waypoint 4 or 13.
				// Random.Range with int bounds returns 0 or 1, so each lane is equally likely.
				if(currentTarget.name == "4" || currentTarget.name == "13")
				{
					switch(Random.Range(0,2))
					{
					case 0:
						isInner = true;
						break;
					
					case 1:
						isInner = false;
						break;
					}
				}

				
				
				if(isInner)
				{
					if(Vector3.Distance(this.transform.position,currentTarget.position)<0.2f)
					{
						if(int.Parse(currentTarget.gameObject.name)-1 == 0)
						{
							currentTarget = target[target.Length-1];
						}
						else
							currentTarget = target[int.Parse(currentTarget.gameObject.name)-1];
						
						
					}
				}
				else if(!isInner)
				{
					if(Vector3.Distance(this.transform.position,currentTarget.position)<0.2f)
					{
						if(int.Parse(currentTarget.gameObject.name)-1 == 0)
						{
							currentTarget = targetOuter[targetOuter.Length-1];
						}
						else
							currentTarget = targetOuter[int.Parse(currentTarget.gameObject.name)-1];
					}
				}
			}
		}

	}

	void OnCollisionEnter(Collision other)
	{
		if(!isDestroyed)
		{
			// The best lap count is kept in PlayerPrefs and posted to the leaderboard only when it
			// is beaten.
			if(stats.laps>PlayerPrefs.GetInt("laps"))
			{
				PlayerPrefs.SetInt("laps", stats.laps);
				gameServicesManager.getInstance().postScoreToLeaderboard("YOUR_LEADERBOARD_ID", stats.laps);
				PlayerPrefs.Save();
			}

			// Start adds one per load, so tries runs 1, 2, then resets from 3 to 1, and the even
			// check below shows an ad on every second crash.
			if(PlayerPrefs.GetInt("tries")>2)
			{
				PlayerPrefs.SetInt("tries",1);
				PlayerPrefs.Save();
			}
		
			if(other.collider.tag == "Enemy" || other.collider.tag == "AI_1")
			{
				// A crash counts only between a car tagged Enemy and one tagged AI_1, not between
				// two cars with the same tag.
				if(collider.tag != other.collider.tag)
				{
					particle.gameObject.SetActive(true);
					if(collider.tag == "AI_1")
					{
						
						print(PlayerPrefs.GetInt("tries"));
						if(PlayerPrefs.GetInt("tries")%2 == 0)
						{
							if(this.gameObject.tag == "AI_1")
							{
						print("show");
						CBBinding.showInterstitial("Default");
							}
						}
						audio.PlayOneShot(blast);
						Instantiate(explode,this.transform.position,this.transform.rotation);
					}
					
					isDestroyed = true;
					rigidbody.drag = 0;
					
                // gameState 2 lets the controller's play button reload the scene.
                stats.gameState = 2;
         
                var explosionPos = transform.position;
                var colliders = Physics.OverlapSphere (explosionPos, radius);
                foreach (var hit in colliders)
                {
                    if ((hit) && (hit.rigidbody))
                    {
                        // Only cars get pushed, and the upward modifier of 2 lifts them as they
                        // fly from the blast point.
                        if(hit.collider.tag == "Enemy" || hit.collider.tag == "AI_1")
                            hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 2);
                    }
                }
				}
				
				
			}
            
		}
	}
}
