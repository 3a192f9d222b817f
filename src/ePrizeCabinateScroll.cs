/*
 * Left or right arrow button that slides the prize cabinet between two table pages. Start places
 * the scroll and its background on the page for the current table, sets ambient light and greys
 * the arrow that points off the end. OnClick tweens both layers to the other end over 0.3 s and
 * disables this button's collider. The foreground tween's finish callback, TweenFinished,
 * re-enables the collider, swaps the arrow sprites, restores the drag camera and refreshes table
 * textures for the page reached. The scroll runs from x 0 on the left page to -730 on the right.
 */
using UnityEngine;

public class ePrizeCabinateScroll : MonoBehaviour 
{
	public GameObject horizontalScroll;
	public GameObject horizontalScrollBgs;
	public GameObject dragCamera;
	
	/// <summary>
	/// Scroll x limits: ScrollLeft acts only while x is below 0, and ScrollRight acts only while x
	/// is above -730.
	/// </summary>
	static float finalLeftPos = 0f;
	static float finalRightPos = - 730f;
	/// <summary>
	/// Set per button instance. It picks which scroll OnClick runs and which opposite arrow
	/// TweenFinished lights up.
	/// </summary>
	public ScrollDirectiion Direction; 
	
	bool enableScroll;
	public GameObject leftButton;
	public GameObject rightButton;
	
	/// <summary>
	/// Page the last scroll headed to. UpdateTableSpecificTxtrs maps Left to
	/// PRIZE_CABINET_CARNIVAL_TABLE and anything else to PRIZE_CABINET_VODOO_TABLE.
	/// </summary>
	ScrollDirectiion currentPosition;
	/// <summary>
	/// Captured in Start. ResetCameraPos restores it after each scroll.
	/// </summary>
	Vector3 dragCamDefaultPos;
	void Start()
	{
		dragCamDefaultPos = dragCamera.transform.localPosition;
		// For any other table neither branch runs, so positions, light and arrow sprites stay as
		// the scene set them.
		if(cTable.IsOceanTable())
		{
			RenderSettings.ambientLight = new Color(0.2f,0.2f,0.2f,1);
			horizontalScroll.transform.localPosition = new Vector3(0f,0f, 0f);
			horizontalScrollBgs.transform.localPosition = new Vector3(0, 0, 0f);
			
			DisableButton(leftButton);
			EnableButton(rightButton);
		}
		else if(cTable.IsJungleTable())
		{
			RenderSettings.ambientLight = new Color(0.6f,0.6f,0.6f,1);
			// Right page: the scroll sits at -730 and the background at -720, the same pair
			// ScrollRight tweens to.
			horizontalScroll.transform.localPosition = new Vector3(-730f,0f, 0f);
			horizontalScrollBgs.transform.localPosition = new Vector3(-720f, 0, 0f);
			
			DisableButton(rightButton);
			EnableButton(leftButton);
		}
		
	}
	public void OnClick()
	{
		TweenPosition scrollTween = horizontalScroll.GetComponent<TweenPosition>();
		TweenPosition scrollBgTween = horizontalScrollBgs.GetComponent<TweenPosition>();
		if(Direction == ScrollDirectiion.Left)
		{
			ScrollLeft(scrollTween, scrollBgTween);
		}else if(Direction == ScrollDirectiion.Right)
		{
			ScrollRight(scrollTween, scrollBgTween);
		}
	}
	private void ScrollLeft(TweenPosition horizontalScrollTween, TweenPosition horizontalScrollBgTween)
	{
		// At or past the left limit nothing starts, so the collider stays enabled and the click
		// has no effect.
		if(horizontalScroll.transform.localPosition.x < finalLeftPos)
		{
			// The drag camera's y is forced to a fixed value before scrolling; ResetCameraPos
			// later returns the camera to its captured default.
			cPrizeCabinet.pcRefs.dragCamera.transform.localPosition = new Vector3(cPrizeCabinet.pcRefs.dragCamera.transform.localPosition.x,1956.31f, cPrizeCabinet.pcRefs.dragCamera.transform.localPosition.z);
			
			RenderSettings.ambientLight = new Color(0.2f,0.2f,0.2f,1);
			// Disabling the collider blocks repeat clicks mid-tween; TweenFinished enables it
			// again.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			currentPosition = ScrollDirectiion.Left;
			horizontalScrollTween.from = horizontalScroll.transform.localPosition;
			// Only the foreground tween reports completion, so TweenFinished runs once per scroll.
			// The background's receiver and callback are cleared so it triggers nothing.
			horizontalScrollTween.eventReceiver = gameObject;
			horizontalScrollTween.callWhenFinished =  "TweenFinished"; 
			
			horizontalScrollBgTween.from = horizontalScrollBgs.transform.localPosition;
			horizontalScrollBgTween.eventReceiver = null;
			horizontalScrollBgTween.callWhenFinished =  string.Empty; 
			
			horizontalScrollTween.to = new Vector3( 0f,horizontalScroll.transform.localPosition.y, horizontalScroll.transform.localPosition.z); 
			// On the left page the background ends at x 77.63671, while the scroll ends at 0.
			horizontalScrollBgTween.to = new Vector3(77.63671f, horizontalScrollBgs.transform.localPosition.y, horizontalScrollBgs.transform.localPosition.z);
			
			horizontalScrollBgTween.duration = 0.3f;
			horizontalScrollTween.duration = 0.3f;
			// ResetToBeginning before Play restarts each tween from its new from value, even if it
			// has already run.
			horizontalScrollBgTween.ResetToBeginning();
			horizontalScrollBgTween.Play(true);
			
			horizontalScrollTween.ResetToBeginning();
			horizontalScrollTween.Play(true);
		}
		
	}
	private void ScrollRight(TweenPosition horizontalScrollTween, TweenPosition horizontalScrollBgTween)
	{
		// Mirror of ScrollLeft. It acts only while x is above -730 and sets the lighter 0.6
		// ambient that Start uses for the right page.
		if(horizontalScroll.transform.localPosition.x > finalRightPos)
		{
			cPrizeCabinet.pcRefs.dragCamera.transform.localPosition = new Vector3(cPrizeCabinet.pcRefs.dragCamera.transform.localPosition.x,1956.31f, cPrizeCabinet.pcRefs.dragCamera.transform.localPosition.z);
			
			RenderSettings.ambientLight = new Color(0.6f,0.6f,0.6f,1);
			gameObject.GetComponent<BoxCollider>().enabled = false;
			currentPosition = ScrollDirectiion.Right;
			horizontalScrollTween.from = horizontalScroll.transform.localPosition;
			horizontalScrollTween.eventReceiver = gameObject;
			horizontalScrollTween.callWhenFinished =  "TweenFinished"; 
			  
			horizontalScrollBgTween.from = horizontalScrollBgs.transform.localPosition;
			horizontalScrollBgTween.eventReceiver =null;
			horizontalScrollBgTween.callWhenFinished =  string.Empty; 
			
			horizontalScrollTween.to = new Vector3( -730f,horizontalScroll.transform.localPosition.y, horizontalScroll.transform.localPosition.z); 
			horizontalScrollBgTween.to = new Vector3( -720f, horizontalScrollBgs.transform.localPosition.y, horizontalScrollBgs.transform.localPosition.z);
			
			horizontalScrollBgTween.duration = 0.3f;
			horizontalScrollTween.duration = 0.3f;
			horizontalScrollBgTween.ResetToBeginning();
			horizontalScrollBgTween.Play(true);
			
			horizontalScrollTween.ResetToBeginning();
			horizontalScrollTween.Play(true);
		}
	}
	private void ResetCameraPos()
	{
		// The SpringPosition on the drag camera is removed first, so no spring motion acts on the
		// camera after its position is reset.
		Destroy(dragCamera.GetComponent<SpringPosition>());
		dragCamera.transform.localPosition = dragCamDefaultPos;
	}
	private void TweenFinished()
	{
		gameObject.GetComponent<BoxCollider>().enabled = true;
		// This arrow is greyed because the page just reached is its end; the opposite arrow is lit
		// below.
		DisableButton(gameObject);
		if(Direction == ScrollDirectiion.Left)
		{
			EnableButton(rightButton);
		}else  if(Direction == ScrollDirectiion.Right)
		{
			EnableButton(leftButton);
		}
		enableScroll = true;
		ResetCameraPos();
		UpdateTableSpecificTxtrs();
	}
	
	void UpdateTableSpecificTxtrs()
	{
		int currentTable = (currentPosition == ScrollDirectiion.Left)?ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE:ConstantInfo.PRIZE_CABINET_VODOO_TABLE; 
		cPrizeCabinet.UpdateTableSpecificTxtrs(currentTable);
	}
	void DisableButton(GameObject button)
	{
		// Sets all three button states and the child sprite, so the arrow looks the same whether
		// idle, hovered or pressed. Only sprites change; clicks still reach OnClick, where the
		// position guard stops them.
		button.GetComponent<UIImageButton>().normalSprite = "aero_inactive";
		button.GetComponent<UIImageButton>().hoverSprite = "aero_inactive";
		button.GetComponent<UIImageButton>().pressedSprite = "aero_inactive";
		button.GetComponentInChildren<UISprite>().spriteName = "aero_inactive";
	}
	void EnableButton(GameObject button)
	{
		button.GetComponent<UIImageButton>().normalSprite = "aero_active";
		button.GetComponent<UIImageButton>().hoverSprite = "aero_active";
		button.GetComponent<UIImageButton>().pressedSprite = "aero_active";
		button.GetComponentInChildren<UISprite>().spriteName = "aero_active";
	}
}
