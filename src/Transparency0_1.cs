using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class Transparency0_1 : MonoBehaviour {

	public Transparency transparencyFrom;
	private float r;
	private float g;
	private float b;
	/// <summary>
	/// Each instance keeps its own alpha, so one sprite's hits do not change another's.
	/// </summary>
	private float a;

     #region Alpha Variables
    public float increaseAlphaBy = 0.2f;

    public float decreaseAlphaBy = 0.2f;
    #endregion

    #region Call Method Properties
    public bool 
        sendMessageOnCompletion;

    public GameObject 
        target;
    public string 
        message;
    public float
        sendMessageAftertime = 0.5f;
    #endregion
    #region BarController variables
    public bool
        hasBarController;
    public GameObject
        barController;
    #endregion
    #region CheckCollision variables
    public bool
        checkCollision;
    public string
        checkCollisionWith;
    #endregion

	// Use this for initialization
	void Start () {

		// The colour channels are cached once. Every step rebuilds the colour from them, so later
		// outside changes to r, g or b are overwritten.
		r	=	gameObject.GetComponent<SpriteRenderer>().color.r;
		g	=	gameObject.GetComponent<SpriteRenderer>().color.g;
		b	=	gameObject.GetComponent<SpriteRenderer>().color.b;
		a	=	gameObject.GetComponent<SpriteRenderer>().color.a;

	}
    void OnCollisionEnter2D(Collision2D col)
    {
        if(checkCollision)
        {
            if (col.gameObject.name == checkCollisionWith)
            {
                if (GameObject.Find("OnIndicators") != null)
                {
                    // The first object named OnIndicators is removed on each matching contact.
                    Destroy(GameObject.Find("OnIndicators"));
                }
                // Each matching collision moves alpha one step. From 0 with a step of 0.2, it
                // takes about five hits to reach 1.
                SetAlpha();
                
            }
        }
    }
	void SetAlpha()
	{

		if (transparencyFrom == Transparency.Zero)
        {	
			ZeroToOne();
		
		}
		else
        {
            OneToZero();
        }
	}

	public void OneToZero()
	{
		HasBar();
		// Fading out rereads this renderer's alpha, so the field does not drive this direction.
		a = gameObject.GetComponent<SpriteRenderer>().color.a;
		gameObject.GetComponent<SpriteRenderer>().color = new Color(r, g, b, a - decreaseAlphaBy);

		if (gameObject.GetComponent<SpriteRenderer>().color.a <= 0)
		{

           
            CheckAndActivateNextIxon();
			Destroy(gameObject);
            if (sendMessageOnCompletion)
            {
                // Destroying this object stops its own coroutines, so the target runs this one.
                target.GetComponent<MonoBehaviour>().StartCoroutine(OnCompletion());
            }
		}

	}
    public void CheckAndActivateNextIxon()
    {
        if(GameObject.Find("Laser_Dust")!=null)
        {
            // Exactly one remaining child ends the group: its sound stops, the group object is
            // destroyed and the next icon activates. The group is hidden first, so no other instance
            // finds it again before the destroy at the end of the frame, even when Activate hides it.
            if (GameObject.Find("Laser_Dust").transform.childCount == 1)
            {
                ProjectManager.StopSound(SoundName.laser_attack);
                Destroy(GameObject.Find("Laser_Dust"));
                GameObject.Find("Laser_Dust").SetActive(false);
                ProjectManager.activateNextIcon.Activate();
            }
        }
        if (GameObject.Find("Spray_Dust") != null)
        {
            if (GameObject.Find("Spray_Dust").transform.childCount == 1)
            {
                ProjectManager.StopSound(SoundName.spray);
                Destroy(GameObject.Find("Spray_Dust"));
                GameObject.Find("Spray_Dust").SetActive(false);
                ProjectManager.activateNextIcon.Activate();
            }
        }
    }
	public void ZeroToOne()
	{
    	HasBar();
		gameObject.GetComponent<SpriteRenderer>().color = new Color (r,g,b,a+increaseAlphaBy);
		a = gameObject.GetComponent<SpriteRenderer>().color.a;
		// At full opacity the collider and body are removed, so further collisions no longer step
		// it.
		if (gameObject.GetComponent<SpriteRenderer>().color.a >= 1) {

			Destroy (gameObject.GetComponent<BoxCollider2D> ());
			Destroy (gameObject.GetComponent<Rigidbody2D> ());
            if (sendMessageOnCompletion)
            {
                StartCoroutine(OnCompletion());
            }
		}        
    }
    public void HasBar()
    {
        if(hasBarController)
        {
            // The bar grows by increaseAlphaBy in both directions until its height reaches 1.
            if (barController.transform.localScale.y < 1)
            {
                barController.transform.localScale = new Vector2(barController.transform.localScale.x , barController.transform.localScale.y + increaseAlphaBy);
            }
        }
    }
	IEnumerator OnCompletion()
	{

		yield return new WaitForSeconds(sendMessageAftertime);
        target.SendMessage(message);
        ResetValues();

	}
    /// <summary>
    /// Sets the alpha back to the starting end for the next run: 0 when fading in, 1 when
    /// fading out.
    /// </summary>
    void ResetValues()
    {
        if(transparencyFrom == Transparency.Zero)
        {
            a = 0;
        }
        else
        {
            a = 1;
        }
    }
    /// <summary>
    /// Also polled every frame, so a group can finish without a collision on this object.
    /// </summary>
    void Update()
    {
        CheckAndActivateNextIxon();
    }
}
