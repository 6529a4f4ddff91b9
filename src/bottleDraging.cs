/*
 * Lets a single touch drag this object. A touch that begins on its collider starts the drag, sends
 * an optional down message and starts the particles. While dragging, the object follows the touch
 * at the grab offset and is clamped if clampValues is set. The drag ends at once when its bounds
 * meet the target's, and messageNameOnCollision is sent there. Releasing a drag sends the up
 * message, stops the particles, and puts the object back at its start position or at mouseUpPos,
 * or both in turn.
 */
using UnityEngine;

public class bottleDraging : MonoBehaviour {
	
	/// <summary>
	/// This is extra height added to the grab offset: with moveAway 1, an object grabbed at its
	/// centre is held 1 unit above the touch.
	/// </summary>
	public float moveAway;
	
	public bool detected;
	public bool dontMoveToInitialPos;

	public bool moveToMyPosition;
	public float XminClampValue = 0.1f;
	public float XmaxClampValue = 0.5f;
	
	public float YminClampValue = 0.1f;
	public float YmaxClampValue = 0.5f;

	Vector3 initialPosition;
	
	Vector2 offset;
	
	public bool dontDetectCollision;
	public GameObject detectCollisionWithThisObject;
	public string messageNameOnCollision;
	
	public ParticleSystem particle;
	public AudioSource particleSound;
	public bool isColide;

	public bool SendMessageOnMouseUp;
	public bool SendMessageOnMouseDown;
	public GameObject targetMouseUpDown;
	public string messageNameUp;
	public string messageNameDown;

	public Vector3 mouseUpPos;
	
	public bool clampValues;

	void Start()
	{
		// Each instance registers itself on Start, so ProjectManager.drag holds the last one to
		// start.
		ProjectManager.drag = this;
		initialPosition = transform.position;
	}
	
	void Update () 
	{
		if (Utility.isTouched ()) 
		{
			if(Utility.getTouched_Phase2D(0) == TouchPhase.Began)
			{
				// The drag starts only if the collider that OverlapPoint returns at the touch
				// point is this object's own.
				if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(Utility.getPositionVector2()))
				{
					ProjectManager.PlaySound(SoundName.button_press, false, 0);
					offset = new Vector2(gameObject.transform.position.x - Utility.getPositionVector2().x,
					                     gameObject.transform.position.y + moveAway - Utility.getPositionVector2().y);
					detected = true;
					
					SendMessageOnDown();
					
					if(particle!=null)
					{
						particle.Play();
						if(particleSound!=null)
						particleSound.Play();
					}
				}
			}
			
			if(detected)
			{
				
				gameObject.transform.position = new Vector3(Utility.getPositionVector2().x + offset.x,
				                                            Utility.getPositionVector2().y + offset.y,
				                                            transform.position.z);
				

				if(clampValues)
				{
					Clamp();
				}

				if(!dontDetectCollision)
				{
					if(detectCollisionWithThisObject.GetComponent<Collider2D>().bounds.Intersects(gameObject.GetComponent<Collider2D>().bounds))
					{
						// Ending the drag here means no up message is sent for this touch and the
						// object stays where it met the target; isColide stays set until a later
						// release.
						detected = false;
						isColide = true;

						detectCollisionWithThisObject.SendMessage(messageNameOnCollision);


					}
				}
			}
			
			if(Utility.getTouched_Phase2D(0) == TouchPhase.Ended)
			{
				if(detected)
				{
					SendMessageOnUp();
					
					if(particle!=null)
					{
						particle.Stop();
						if(particleSound!=null)
							particleSound.Stop();
					}
					if(isColide)
					{
						ProjectManager.PlaySound(SoundName.Drag_Drop, false, 0);
						
						if(!dontMoveToInitialPos)
						{
							gameObject.transform.position = initialPosition;
							if(clampValues)
							{
								Clamp();
							}
						}
						if(moveToMyPosition)
						{
							SetThisPosition();
						}
						detected = false;
						isColide = false;
					}
					else
					{
						if(!dontMoveToInitialPos)
						{
							gameObject.transform.position = initialPosition;
							if(clampValues)
							{
								Clamp();
							}
						}
						if(moveToMyPosition)
						{
							SetThisPosition();
						}
						detected = false;
					}
				}
			}
		}
	}

	void SendMessageOnUp()
	{
		if(SendMessageOnMouseUp)
		{
			targetMouseUpDown.SendMessage(messageNameUp);
		}
	}

	void SendMessageOnDown()
	{
		if(SendMessageOnMouseDown)
		{
			targetMouseUpDown.SendMessage(messageNameDown);
		}
	}

	void SetThisPosition()
	{
		gameObject.transform.position = mouseUpPos;
	}

	void Clamp ()
	{
		float clampedX = Mathf.Clamp(this.transform.position.x, XminClampValue, XmaxClampValue);
		float clampedY = Mathf.Clamp(this.transform.position.y, YminClampValue, YmaxClampValue);
		// Assigning a Vector2 sets z to 0; with the default range of 0.1 to 0.5, an x of 0.8
		// becomes 0.5.
		gameObject.transform.position = new Vector2(clampedX, clampedY);

	}







}
