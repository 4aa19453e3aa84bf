/*
 * Drives a ScrollRect skin carousel. Each frame it measures every skin's distance from the world
 * origin, takes the closest as the current skin, and snaps the panel toward a target skin by
 * lerping the panel's anchored x. Targets come from a finished drag, in free or constrained mode,
 * or from the right and left buttons. In locked mode the panel is held back from scrolling past
 * the first locked skin. InitSSSlider must run before the first Update; the UI events must be
 * wired to the drag, finger and click handlers; skin data and RectTransforms come from the
 * SSManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using QUADETRA.QUADETRAUtils;

public class SSSlider : MonoBehaviour
{
	/// <summary>
	/// Distances are measured from this world coordinate, so a skin counts as centred when its
	/// world x, or y in vertical mode, is near 0.
	/// </summary>
	private const float SS_SLIDER_CENTER = 0.0f;

	//double click
	bool isClick = false;

	//confirm and select
	public delegate void SetConfirmingSkinHandler();
    public event SetConfirmingSkinHandler SetConfirmingSkinEvent;

	ScrollRect scrollRect;
	RectTransform scrollPanel;

	//lock skin
	private int SSSlider_LockedSkinIndex;
	/// <summary>
	/// Set by CheckLockedSkin when the closest skin is locked.
	/// </summary>
	private bool SSSlider_CantMove;
	private bool SSSlider_LockedMode;
	/// <summary>
	/// True while the panel is held at a locked skin; in the middle of the list, constrained drags
	/// then target the current closest skin instead of a neighbour.
	/// </summary>
	private bool SSSlider_TryingToReachLocked;

	private bool SSSlider_MovinToSkin;

	//Drag
	bool isDragging = false;
	/// <summary>
	/// isDragging is true only while the finger is down; inDrag stays true after release until
	/// MoveToSkin reaches the target, which keeps CheckDrag snapping each frame.
	/// </summary>
	bool inDrag = false;
	/// <summary>
	/// Closest skin index captured at drag start; constrained drags resolve to it or to one of its
	/// neighbours.
	/// </summary>
	private int CurrDragConstrainedSkinIndex;

	//right\left button
	bool doingRightButton = false;
	bool doingLeftButton = false;
	private int NextRightSkinIndex;
	private int NextLeftSkinIndex;

	int LerpSpeed;
	private SSManager.SSDragType SSSlider_DragType;

	[HideInInspector]
	public enum SSSlider_PlaneTypes
	{
		Horizontal,
		Vertical
	}
	public SSSlider_PlaneTypes SSSlider_PlaneType;

	//get closet skin
	public int SSSlider_MinSkinIndex;
    private int SSSlider_MinSkinIndexDragConstrained;
	public float SSSlider_MinDistance;
    private float[] SSSlider_Distance;

	/// <summary>
	/// Vertical mode rotates the scroll rect by 90 degrees, so the panel still moves on its
	/// anchored x while skins travel along world y, which is the axis SetClosetSkin measures in
	/// that mode.
	/// </summary>
	public void InitSSSlider(SSSlider_PlaneTypes planeType, RectTransform scrollPanel, int lerpSpeed, SSManager.SSIntertiaType intertiaType, bool lockedMode, SSManager.SSDragType dragType)
	{
		this.scrollRect = this.GetComponent<ScrollRect>();
		this.scrollPanel = scrollPanel;
		this.scrollRect.content = this.scrollPanel;
		this.scrollRect.horizontal = true;

		if (planeType == SSSlider_PlaneTypes.Horizontal)
		{
			this.SSSlider_PlaneType = SSSlider_PlaneTypes.Horizontal;
		}
		if (planeType == SSSlider_PlaneTypes.Vertical)
		{
			this.SSSlider_PlaneType = SSSlider_PlaneTypes.Vertical;
			this.scrollRect.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);
		}

		this.LerpSpeed = lerpSpeed;
		this.SSSlider_DragType = dragType;
		// Sized once to the skin count; SetClosetSkin indexes it over both skinsArr and
		// SS_SkinsIndex, so both lists must keep this length.
		this.SSSlider_Distance = new float[SingletonGO<SSManager>.Instance.skinsArr.Count];
		this.SSSlider_LockedMode = lockedMode;

		SetInteria(intertiaType);
	}

	//intertia is set by the user
	private void SetInteria(SSManager.SSIntertiaType intertiaType)
	{
		// ScrollRect velocity decays more slowly with a larger decelerationRate, so High lets a
		// fling coast furthest.
		switch (intertiaType)
		{
			case SSManager.SSIntertiaType.None:
				this.scrollRect.inertia = false;
				break;

			case SSManager.SSIntertiaType.Low:
				this.scrollRect.inertia = true;
				this.scrollRect.decelerationRate = 0.025f;
				break;

			case SSManager.SSIntertiaType.Medium:
				this.scrollRect.inertia = true;
				this.scrollRect.decelerationRate = 0.050f;
				break;

			case SSManager.SSIntertiaType.High:
				this.scrollRect.inertia = true;
				this.scrollRect.decelerationRate = 0.100f;
				break;
		}
	}

	/// <summary>
	/// Order matters: the lock check uses last frame's closest index, SetClosetSkin then recomputes
	/// it, and the drag and button snaps act on the fresh value before SSManager is told which skin
	/// to show.
	/// </summary>
	void Update()
	{
		CheckLockedSkin();
		SetClosetSkin();
		CheckDrag();
		CheckRightButton(); //<-- right\left button
		CheckLeftButton();  //<-- 
		SingletonGO<SSManager>.Instance.SetSkinInformation(SSSlider_MinSkinIndex);
	}

	//check if skin is locked
	public void CheckLockedSkin()
	{
		// Achievement and IAP skins return before the lock test, so they never stop the panel or
		// move the lock boundary.
		if (SSSlider_LockedMode)
		{
			if(SingletonGO<SSManager>.Instance.skinsArr[SSSlider_MinSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.AchievementItem
				|| SingletonGO<SSManager>.Instance.skinsArr[SSSlider_MinSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.IAPItem) {
				return;
			}
			SSSlider_CantMove = SingletonGO<SSManager>.Instance.isSkinLocked(SSSlider_MinSkinIndex);

			if (SSSlider_CantMove)
			{								
				//if the skin can reach the last skins IMPORTANT
				if (scrollPanel.anchoredPosition.x < -SingletonGO<SSManager>.Instance.SS_SkinsIndex[SSSlider_LockedSkinIndex].localPosition.x) {

					SSSlider_TryingToReachLocked = true;

					//guarantee that its not in inertia
					this.scrollRect.inertia = false;															

					//move to skin
					scrollPanel.anchoredPosition = new Vector2(-SingletonGO<SSManager>.Instance.SS_SkinsIndex[SSSlider_LockedSkinIndex].localPosition.x, scrollPanel.anchoredPosition.y);										
				}
			}
			else
			{	
				// While the closest skin is unlocked, inertia is restored and the next index is
				// kept as the possible lock boundary.
				if(this.scrollRect.inertia == false){
					this.scrollRect.inertia = true;
				}
				if(SSSlider_TryingToReachLocked){
					SSSlider_TryingToReachLocked = false;
				}
				SSSlider_LockedSkinIndex = SSSlider_MinSkinIndex + 1;
			}
		}
	}	

	//check dragging method, represent the 2 drag constrains methods
	void CheckDrag()
	{		
		// Runs only after release. A ComingSoon target is swapped for the skin before it, so index
		// 0 must not be ComingSoon.
		if (!isDragging && inDrag)
        {
            RectTransform targetRectTransform = null;

            //Skin Constrained 
            if (SSSlider_DragType == SSManager.SSDragType.Constrained)
            {
                if(SingletonGO<SSManager>.Instance.skinsArr[SSSlider_MinSkinIndexDragConstrained].skinInfo.skinType == SSSkin.SSSkinType.ComingSoon){
                    targetRectTransform = SingletonGO<SSManager>.Instance.SS_SkinsIndex[SSSlider_MinSkinIndexDragConstrained-1];
                }else{
                    targetRectTransform = SingletonGO<SSManager>.Instance.SS_SkinsIndex[SSSlider_MinSkinIndexDragConstrained];
                }
            }

			//Skin Free
			if(SSSlider_DragType == SSManager.SSDragType.Free) 
			{
				if(SingletonGO<SSManager>.Instance.skinsArr[SSSlider_MinSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.ComingSoon){
					targetRectTransform = SingletonGO<SSManager>.Instance.SS_SkinsIndex[SSSlider_MinSkinIndex-1];
				}else{
					targetRectTransform = SingletonGO<SSManager>.Instance.SS_SkinsIndex[SSSlider_MinSkinIndex];
				}
			}

			if(targetRectTransform != null)
			{
				MoveToSkin(targetRectTransform, -targetRectTransform.anchoredPosition.x);
			}
        }
	}

    //this method will constrained the drag so the skin will be the closet, BEFORE the drag
    void SetConstrainedDraggingClosetSkin() {
		// At either end the start skin is kept unless its only neighbour is within SS_SkinDistance
		// of the centre. In the middle the nearer neighbour wins, with ties going right: left 120
		// and right 80 picks the right one.
		if (isDragging) {
			if (CurrDragConstrainedSkinIndex == 0) {
				if (SSSlider_Distance [CurrDragConstrainedSkinIndex + 1] > SingletonGO<SSManager>.Instance.SS_SkinDistance) {
					SSSlider_MinSkinIndexDragConstrained = CurrDragConstrainedSkinIndex;
				} else {
					SSSlider_MinSkinIndexDragConstrained = CurrDragConstrainedSkinIndex + 1;	
				}
			} else if (CurrDragConstrainedSkinIndex == SingletonGO<SSManager>.Instance.SS_SkinsIndex.Length - 1) {
				if (SSSlider_Distance [CurrDragConstrainedSkinIndex - 1] > SingletonGO<SSManager>.Instance.SS_SkinDistance) {
					SSSlider_MinSkinIndexDragConstrained = CurrDragConstrainedSkinIndex;
				} else {
					SSSlider_MinSkinIndexDragConstrained = CurrDragConstrainedSkinIndex - 1;	
				}
			} else {
				if (SSSlider_TryingToReachLocked) {
					SSSlider_MinSkinIndexDragConstrained = SSSlider_MinSkinIndex;
				} else {
					float leftSkinDistance = SSSlider_Distance [CurrDragConstrainedSkinIndex - 1];
					float rightSkinDistance = SSSlider_Distance [CurrDragConstrainedSkinIndex + 1];
					if (leftSkinDistance < rightSkinDistance) {
						SSSlider_MinSkinIndexDragConstrained = CurrDragConstrainedSkinIndex - 1;
					} else {
						SSSlider_MinSkinIndexDragConstrained = CurrDragConstrainedSkinIndex + 1;	
					}
				}
			}
		}
    }

	//when touching start
	public void StartDrag()
	{
		// Captures the starting skin for constrained mode; inDrag lets CheckDrag snap once the
		// finger lifts.
		CurrDragConstrainedSkinIndex = SSSlider_MinSkinIndex;
		SSSlider_TryingToReachLocked = false;
		this.inDrag = true;
		this.isDragging = true;		
	}

	//when touching ends
	public void EndDrag()
	{
		// inDrag is left set so the snap carries on after release.
		this.isDragging = false;
	}

    public void OnFingerDown()
    {
        // A press becomes a possible click only when the first touch maps to a world x within 250
        // of the origin, near the centred skin.
        if(Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            Vector3 w = Camera.main.ScreenToWorldPoint(t.position);
            if(Mathf.Abs(w.x) < 250)
                isClick = true;
        }
    }

    public void OnMoved()
    {
        // Any movement cancels the pending click, so a drag never triggers the action.
        isClick = false;
    }

	public void OnClick() 
    {

        // Runs SSManager's action button at most once per qualifying press.
        if (isClick)
        {
            if (SingletonGO<SSManager>.Instance.SS_ActionButton != null)
            {
                SingletonGO<SSManager>.Instance.SS_ActionButton.Action();
            }
            isClick = false;
        }
		
	}

	public void DoRightButton()
	{
		// In locked mode, any skin after the first blocks the move while SSManager reports the
		// skin locked.
		if (SSSlider_MinSkinIndex != 0 && SSSlider_LockedMode && SingletonGO<SSManager>.Instance.isSkinLocked())
		{
			return;
		}

		//the next skin is ComingSoon (at the last skin, the last skin itself)
		if (SingletonGO<SSManager>.Instance.skinsArr [Mathf.Min (SSSlider_MinSkinIndex + 1, SingletonGO<SSManager>.Instance.skinsArr.Count - 1)].skinInfo.skinType == SSSkin.SSSkinType.ComingSoon) {
			return;
		}

		doingRightButton = true;
		doingLeftButton = false;
		// Clearing inDrag hands control from a pending drag snap to the button move.
		inDrag = false;
		NextRightSkinIndex = SSSlider_MinSkinIndex + 1;

		if (NextRightSkinIndex > SingletonGO<SSManager>.Instance.SS_SkinsIndex.Length - 1)
		{
			NextRightSkinIndex = SingletonGO<SSManager>.Instance.SS_SkinsIndex.Length - 1;
		}
	}
	public void DoLeftButton()
	{
		// Clamps to index 0 and cancels any pending right move or drag snap.
		doingLeftButton = true;
		doingRightButton = false;
		inDrag = false;
		NextLeftSkinIndex = SSSlider_MinSkinIndex - 1;

		if (NextLeftSkinIndex < 0)
		{
			NextLeftSkinIndex = 0;
		}
	}
	void CheckRightButton()
	{
		// Called every frame; it keeps moving toward the stored index until MoveToSkin clears the
		// flag.
		if (doingRightButton && !inDrag)
		{
			RectTransform targetRectTransform = SingletonGO<SSManager>.Instance.SS_SkinsIndex[NextRightSkinIndex];
			MoveToSkin(targetRectTransform, -targetRectTransform.anchoredPosition.x);
		}
	}
	void CheckLeftButton()
	{
		if (doingLeftButton && !inDrag)
		{
			RectTransform targetRectTransform = SingletonGO<SSManager>.Instance.SS_SkinsIndex[NextLeftSkinIndex];
			MoveToSkin(targetRectTransform, -targetRectTransform.anchoredPosition.x);
		}
	}

	//calc for distance of each skin
	void SetClosetSkin()
	{
		// Distances use world positions, so they follow the panel as it scrolls.
		for (int i = 0; i < SingletonGO<SSManager>.Instance.skinsArr.Count; i++)
		{
			//distance calc
			if (SSSlider_PlaneType == SSSlider_PlaneTypes.Horizontal) 
			{
				this.SSSlider_Distance[i] = Mathf.Abs(SSSlider.SS_SLIDER_CENTER - SingletonGO<SSManager>.Instance.SS_SkinsIndex[i].position.x);	
			}
				
			if (SSSlider_PlaneType == SSSlider_PlaneTypes.Vertical) 
			{
				this.SSSlider_Distance[i] = Mathf.Abs(SSSlider.SS_SLIDER_CENTER - SingletonGO<SSManager>.Instance.SS_SkinsIndex[i].position.y);
			}
		}

		//get slider min distance which is the closet skin value
		SSSlider_MinDistance = Mathf.Min(SSSlider_Distance);

		//get the skin index
		for (int s = 0; s < SingletonGO<SSManager>.Instance.SS_SkinsIndex.Length; s++)
		{
			// On equal distances the last matching index wins, since the loop keeps overwriting.
			if (SSSlider_MinDistance == SSSlider_Distance[s])
			{
				SSSlider_MinSkinIndex = s;                
			}
		}

        if (SSSlider_DragType == SSManager.SSDragType.Constrained)
        {
            SetConstrainedDraggingClosetSkin();
        }
	}

	//slider move to skin
	void MoveToSkin(RectTransform targetRectTransform, float position)
	{
		// Each call closes a Time.deltaTime * LerpSpeed share of the gap: at 60 fps and speed 6,
		// about a tenth. Away from index 0, nothing moves while the ScrollRect speed is 1250 or
		// more, so a fling slows first; below that, velocity is zeroed so inertia stops fighting
		// the lerp.
		if (SSSlider_MinSkinIndex == 0) {
			float val = Mathf.Lerp (scrollPanel.anchoredPosition.x, position, Time.deltaTime * LerpSpeed);
			scrollPanel.anchoredPosition = new Vector2 (val, scrollPanel.anchoredPosition.y);
		} else {
			if (Mathf.Abs (scrollRect.velocity.x) < 1250f) {
				scrollRect.velocity = new Vector2 (0f, 0f);
				// Arrival means the target is within 10 units of the centre on the plane's axis (world
				// y in vertical mode), as SetClosetSkin measures it.
				if (Mathf.Abs (SSSlider_PlaneType == SSSlider_PlaneTypes.Vertical ? targetRectTransform.position.y : targetRectTransform.position.x) < 10f) {
					inDrag = false;
					doingLeftButton = false;
					doingRightButton = false;
					SSSlider_TryingToReachLocked = false;
				} else {
					float val = Mathf.Lerp (scrollPanel.anchoredPosition.x, position, Time.deltaTime * LerpSpeed);
					scrollPanel.anchoredPosition = new Vector2 (val, scrollPanel.anchoredPosition.y);
				}
			}
		}
	}

	//force move to a given skin
	public void ForceMoveToSkin(int skinIndex)
	{
		// Jumps without lerping. Locked mode is off for 0.1 s so CheckLockedSkin does not clamp
		// the jump, and the target becomes the lock boundary.
		if (SSSlider_LockedMode)
		{
			SSSlider_LockedMode = false;
			SSSlider_LockedSkinIndex = skinIndex;
			// Invoke finds ForceLockedMode by name, so renaming that method breaks the delayed
			// restore.
			Invoke("ForceLockedMode", 0.1f);
		}

		float pos = -SingletonGO<SSManager>.Instance.SS_SkinsIndex[skinIndex].anchoredPosition.x;
		scrollPanel.anchoredPosition = new Vector2(pos, scrollPanel.anchoredPosition.y);
	}

	//restores Lock mode after a forced move
	void ForceLockedMode()
	{
		SSSlider_LockedMode = true;
	}
}
