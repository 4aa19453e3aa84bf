/*
 * Scrolls a horizontal strip of avatar children by touch, snaps it to the nearest avatar and shows
 * the name of the avatar nearest the center. Start places each child 400 units apart along x and
 * keys it by that x in a hashtable. It also greys out avatars whose saved flag is 0. Update
 * follows the first touch: Began records the finger and position, and Moved drags the strip within
 * its bounds. Ended treats an unmoved single tap as a selection, or otherwise eases the strip back
 * onto a slot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class AvatarShop : MonoBehaviour {

	
	private float AvatarSpace = 400;
    public GameObject Avatars;
    public GameObject PlayerController;
    public Sprite[] PlanktonsDisabled;

	private Vector3 avatarPosition;
	private Vector3 vFirstTouchPosition;
	private float fingerID = -1;
	private bool SwipeStarted = false;
	private RaycastHit2D[] raycasthit;
	private Vector3 LastTouchPosition;
	private int mask;
	/// <summary>
	/// Multiplier on finger travel, set to 2 in Start, so the strip moves twice as far as the
	/// finger in world units.
	/// </summary>
	private float SwipeMomentum;
	private Vector3 ScreenSpace;
	private float AvatarOffset;
	/// <summary>
	/// x of the last placed avatar; its negation is the leftmost position the strip may reach.
	/// </summary>
	private float LastChildPositionX;
	private System.Collections.Hashtable htPlayers;
	private UnityEngine.UI.Text PlanktonName;
	private int Planktoncounter = 0;
	private bool bIsSwipe = false;

	// Use this for initialization
	void Start () {
        // Runs on every start, so an avatar object named Plankton always reads as owned in
        // CheckImagePlankton.
        SecurePlayerPrefs.SetInt("Plankton", 1, "PREFS_PASSWORD_PLACEHOLDER");
        PlanktonName = GameObject.FindGameObjectWithTag("PlanktonNameShop").GetComponent<Text>();

		htPlayers = new System.Collections.Hashtable ();
		
		SwipeMomentum = 2f;
		ScreenSpace  = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
	
		mask = LayerMask.GetMask("Avatar");

		avatarPosition = new Vector3(0, Avatars.transform.position.y);
		
        
		// Keys are exact float x positions: 0, 400, 800 and so on. Later lookups only succeed when
		// a computed position lands exactly on one of these values, so the swipe rounds to them.
		foreach(Transform plankton in Avatars.transform){
			// Skips this component's own transform if it is itself a child of the strip.
			if(plankton.GetInstanceID() != transform.GetInstanceID()){
                // Runs before the counter is incremented, because the counter picks the matching
                // disabled sprite.
                CheckImagePlankton(plankton, Planktoncounter);
				htPlayers.Add(avatarPosition.x,plankton);
				plankton.position = avatarPosition;
				LastChildPositionX = avatarPosition.x;
				AvatarOffset+=AvatarSpace;
				avatarPosition = new Vector3(AvatarOffset, Avatars.transform.position.y);
                Planktoncounter++;
			}
		}
	}

	// Update is called once per frame
	void Update () {

	    

		if(Input.touchCount > 0)
		{
			Touch Touch = Input.GetTouch(0);

			if(Touch.phase == TouchPhase.Moved) //Move Camera
            {
                bIsSwipe = true;
				float SwipeLength = 0;
				Vector3 TouchPosition = Camera.main.ScreenToWorldPoint(Touch.position);

				
			
				// Only the finger that began the touch drags; after a release sets fingerID to -1,
				// moves are ignored until a new Began.
				if(fingerID == Touch.fingerId)
					{

					SwipeLength = Mathf.Abs(LastTouchPosition.x - TouchPosition.x);
					
					
					   
					// Leftward or zero finger motion gives a negative length, which moves the
					// strip left.
					if(LastTouchPosition.x >= TouchPosition.x){
						SwipeLength *= -1;
					}
					
					float newPosition = Avatars.transform.position.x + (SwipeLength * SwipeMomentum);

					// Clamped between -LastChildPositionX and 0, so neither the first nor the last
					// avatar can be dragged past the resting point.
					Avatars.transform.position = new Vector3(Mathf.Clamp(newPosition, LastChildPositionX*-1, 0), avatarPosition.y);

					float resultX = (-1.0f)*(Avatars.transform.position.x);
					float remainder = resultX %  AvatarSpace;
					float destX;

					// Nearest slot while dragging: strip x -950 gives remainder 150, destX -800
					// and key 800, the third avatar; strip x -1100 gives remainder 300 and destX
					// -1200.
					if(remainder >= AvatarSpace / 2) {
						destX = Avatars.transform.position.x - AvatarSpace + remainder;
					} else {
						destX = Avatars.transform.position.x + remainder;
					}
					// Rounding to a multiple of AvatarSpace makes the key equal a stored float
					// exactly.
					PlanktonName.text = ((Transform)htPlayers[Mathf.RoundToInt(destX * -1 / AvatarSpace) * AvatarSpace]).gameObject.name;
					LastTouchPosition = TouchPosition;
				
					}	
                
			}

			if(Touch.phase == TouchPhase.Began) //Detect Touch
			{
				LastTouchPosition = Camera.main.ScreenToWorldPoint(Touch.position);
				fingerID = Touch.fingerId;
                bIsSwipe = false;
			}

			if(Touch.phase == TouchPhase.Ended ||
				Touch.phase == TouchPhase.Canceled)
            {  //Detect Tap

				Vector3 TouchPosition = Camera.main.ScreenToWorldPoint(Touch.position);
                

                if (Touch.tapCount == 1 && !bIsSwipe)
                {

                    if (TouchPosition.y < 320)
                    {
                         
                        TouchPosition = new Vector3(0, 465);
                       

                    }
                   
 
                    // A zero-length linecast acts as a point hit test against the Avatar layer
                    // only.
                    raycasthit = Physics2D.LinecastAll (TouchPosition,TouchPosition,mask);
					if(raycasthit.Length > 0){
					// Slot offset of the tap, negative right of zero: a tap at x 420 gives -1, so
					// the strip moves 400 left; a tap within 200 of zero gives 0 and fires the
					// exit trigger.
					int diff = Mathf.RoundToInt(Mathf.Abs(TouchPosition.x) / AvatarSpace) * -1;
					
					if(TouchPosition.x < 0){
						diff *= -1;
					}
					if(diff ==0){
						GameObject.FindGameObjectWithTag("GameStateController").GetComponent<Animator> ().SetTrigger ("ExitCharacterSelection");
					}else{
						
						float destX = Avatars.transform.position.x + (diff * AvatarSpace);
                       
						// Targets that are not a stored slot, such as those beyond either end, are
						// ignored.
						if(htPlayers.Contains(destX * -1)){
							PlanktonName.text = ((Transform)htPlayers[destX * -1]).gameObject.name;
							Avatars.transform.DOMoveX(destX, 0.2f);
						}
					}
                   

				}			
                }
                else
                {
                    // Reached for swipes and for taps that are not single. Remainder 100 moves 100
                    // right in 0.1 s; remainder 300 moves 100 left in 0.1 s.
                    float resultX = (-1.0f) * (Avatars.transform.position.x);
                    float remainder = resultX % AvatarSpace;

                    if (remainder >= AvatarSpace / 2)
                        Avatars.transform.DOMoveX(Avatars.transform.position.x - AvatarSpace + remainder, ((AvatarSpace - remainder) / (AvatarSpace / 2)) * 0.2f);
                    else
                        Avatars.transform.DOMoveX(Avatars.transform.position.x + remainder, (remainder / (AvatarSpace / 2)) * 0.2f);
                  
                    fingerID = -1;

                }
			}
		}
	}
	
    /// <summary>
    /// Avatars saved as 0 under their object name get the disabled sprite at their layout index,
    /// and their first child's renderer is hidden. PlanktonsDisabled needs an entry for every index
    /// reached.
    /// </summary>
    private void CheckImagePlankton(Transform plankton, int cnt)
    {

        if(SecurePlayerPrefs.GetInt(plankton.gameObject.name, 0, "PREFS_PASSWORD_PLACEHOLDER") ==0)
        {
           
                plankton.gameObject.GetComponent<SpriteRenderer>().sprite = PlanktonsDisabled[cnt];
               plankton.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
