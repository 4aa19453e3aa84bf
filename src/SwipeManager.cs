/*
 * Drags a Hinge object with one finger. A touch that begins below world y 280 is adopted; while it
 * moves, each frame's world-space delta is scaled by SwipeMomentum, added to the Hinge position,
 * and clamped inside the visible area. Start sizes the momentum to the screen and applies the
 * margins from pColliders[1]. ChangeToPacMan and BackFromPacMan swap momentum and margins between
 * pColliders[0] and pColliders[1]. StopSwipes and StartSwipes gate the handling.
 */
using UnityEngine;

public class SwipeManager : MonoBehaviour
{
    public static SwipeManager instance
    {
        get;
        private set;
    }

    private Vector3 lastposition;
    private float ColliderY;
    private float ColliderX;
    private Vector3 ScreenSpace;
    private GameManager GameManager;

    public PolygonCollider2D[] pColliders;

    private Rigidbody2D rigidbody;
    private Vector3 NextPos;
    public GameObject Hinge;

    private float CenterScreen = 280;
    float SwipeScreenParameter;

    public Rigidbody2D Magnet;

    float SwipeMomentum;
    bool bIsSwipesEnabled = true;

    Vector3 HtcOneM8Size = new Vector3(720, 1572);

    int fingerID = -1;

	void Awake()
    {
		instance = this;
	}

    // Use this for initialization
    void Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

        ScreenSpace = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

        rigidbody = GetComponent<Rigidbody2D>();

        // The product of the top-right corner's world x and y, divided by 720 × 1572, so momentum
        // grows as that product grows.
        SwipeScreenParameter = (ScreenSpace.x * ScreenSpace.y) / ( HtcOneM8Size.x * HtcOneM8Size.y );

        BackFromPacMan();
    }

    public void StopSwipes()
    {
        bIsSwipesEnabled = false;
    }

    public void StartSwipes()
    {
        bIsSwipesEnabled = true;

        // Re-reads the current touch, so the first move after re-enabling measures from where the
        // finger is now rather than from a stale position.
        if ( Input.touchCount != 0 )
        {
            Touch finger = Input.GetTouch(0);
            fingerID = finger.fingerId;
            lastposition = Camera.main.ScreenToWorldPoint(finger.position);
        }
    }

    public void ChangeToPacMan()
    {
        SwipeMomentum = 1.35f * SwipeScreenParameter;
        // Clamp margins for Update: half the collider width is kept from each side, and 1.2 times
        // its height is kept below the top.
        ColliderY = pColliders[0].bounds.size.y * 1.2f;
        ColliderX = pColliders[0].bounds.extents.x;

    }

    public void BackFromPacMan()
    {
        SwipeMomentum = 2 * SwipeScreenParameter;
        ColliderY = pColliders[1].bounds.size.y * 1.2f;
        ColliderX = pColliders[1].bounds.extents.x;
    }

    public void ResetSwipe()
    {
        fingerID = -1;

        transform.position = new Vector3(0,500);
        lastposition = new Vector3(0, 500);
    }

    void Update()
    {
        if (Input.touchCount != 0 && bIsSwipesEnabled)
        {
            Touch finger = Input.GetTouch(0);

            if (finger.phase == TouchPhase.Began)
            {
                // Only touches starting below world y 280 are tracked; other touches leave
                // fingerID unchanged.
                if(Camera.main.ScreenToWorldPoint(finger.position).y < CenterScreen)
                {
                    fingerID = finger.fingerId;
                    lastposition = Camera.main.ScreenToWorldPoint(finger.position);
                }
            }
            else if (finger.phase == TouchPhase.Canceled || finger.phase == TouchPhase.Ended)
            {
                fingerID = -1;
            }
            else if (finger.phase == TouchPhase.Moved && fingerID == finger.fingerId && fingerID != -1)
            {
                float currentX = Hinge.transform.position.x;
                float currentY = Hinge.transform.position.y;

                float diffX, diffY;
                Vector3 thisposition = Camera.main.ScreenToWorldPoint(finger.position);

                diffX = Mathf.Abs(lastposition.x - thisposition.x);
                diffY = Mathf.Abs(lastposition.y - thisposition.y);

                // Together with the Abs above, this yields this minus last. With last.x 100 and
                // this.x 130, diffX is +30, and the Hinge moves 30 × SwipeMomentum right before
                // clamping.
                if (lastposition.x >= thisposition.x)
                {
                    diffX *= -1;
                }
                if (lastposition.y >= thisposition.y)
                {
                    diffY *= -1;
                }
                
                Hinge.transform.localPosition = new Vector3(
                    Mathf.Clamp(currentX + (diffX * SwipeMomentum),
                                 ScreenSpace.x * -1 + ColliderX, ScreenSpace.x - ColliderX),
                    Mathf.Clamp(currentY + (diffY * SwipeMomentum),
                                 CenterScreen + 15, ScreenSpace.y - ColliderY));
            }

            // Updated for every touch phase, so each move applies only the change since the
            // previous frame.
            lastposition = Camera.main.ScreenToWorldPoint(finger.position);
        }
    }
}
