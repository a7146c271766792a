/*
 * Turns touch drags on a UI widget into a steering angle, rotates the widget about z to match, and
 * publishes the angle as a static value from -1 to 1. OnPress records the touch's starting angle
 * around the widget's screen center, OnDrag adds each change in that angle, and Update eases the
 * wheel back to zero when it is released or Menu.direksiyonDuzelt is set. Start must run first to
 * fill wheelCenter.
 */
using UnityEngine;

public class CarSteeringWheel : MonoBehaviour {

	public Camera camera;
	public float wheelAngleMax = 500.00f;
	public float speedRotateBack = 1000.00f;
	
	/// <summary>
	/// Static, so shared by every instance; sign is flipped, e.g. wheelAngle 250 of 500 gives -0.5.
	/// </summary>
	static public float wheelAngleScaledToOne = 0;
	
	private UIWidget uiWidget;
	private Vector3 wheelCenter;
	private float wheelAngle;
	private float wheelOldAngle;
	private bool isReset;
	private bool isPressed;
	
	void Start () {
		Debug.Log ("basla");
		uiWidget = GetComponent<UIWidget>();
		wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
		log("Widget Center: " + wheelCenter.ToString());
	}
	
	// Update is called once per frame
	void Update(){
		if(Menu.direksiyonDuzelt)
		{
			resetWheel();
		}
		
		if (!isPressed && !isReset){
			resetWheel();
		}
	}
	
	void OnPress (bool isPressed){
		this.isPressed = isPressed;
		
		// Vector2.Angle is unsigned, 0 to 180 degrees from screen up, so the side of the touch
		// sets direction later.
		wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y, 0));
		isReset = false;
	}
	
	void OnDrag(Vector2 delta){
		if(isPressed){
			doSteeringCalculations();
			doSteeringWidgetRotation();
		}
	}
	
	void doSteeringCalculations(){
		float wheelNewAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y, 0));

		// Touches within 10 pixels of the center add no rotation, yet wheelOldAngle still updates
		// below.
		if (Vector2.Distance(
			new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y), 
			new Vector2(wheelCenter.x, wheelCenter.y)) > 10){
			// Right of center, a growing angle lowers wheelAngle; left of center it raises it.
			if (UICamera.lastTouchPosition.x > wheelCenter.x){
				wheelAngle -= (wheelNewAngle - wheelOldAngle);
			}else {
				wheelAngle += (wheelNewAngle - wheelOldAngle);
			}
		}
		//limit out of bounds condition
		if (wheelAngle > wheelAngleMax){
			wheelAngle = wheelAngleMax;
		}else {
			if (wheelAngle < -wheelAngleMax){
				wheelAngle = -wheelAngleMax;
			}
		}
		
		wheelOldAngle = wheelNewAngle;
		log("Wheel Angle: " + wheelAngle);
	}
	
	void doSteeringWidgetRotation(){
		//rotate wheel
		transform.rotation = Quaternion.Euler(0, 0, wheelAngle);
		
		//scale the wheel angle to a -1 to 1 scale
		//this is used for unit control
		if (wheelAngle != 0){
			wheelAngleScaledToOne = -wheelAngle/wheelAngleMax;
		} else {
			wheelAngleScaledToOne = 0;
		}
		
		log ("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
	}
	
	void resetWheel(){
		if (!Mathf.Approximately(0.0F, wheelAngle)){
			log("Resetting wheel angle: " + wheelAngle);
			doSteeringWidgetRotation();
			
			// E.g. 1000 degrees/s over a 0.02 s frame steps 20 degrees, snapping to 0 when less
			// remains.
			float applyRotation = speedRotateBack * Time.deltaTime;
			if (Mathf.Abs(applyRotation) > Mathf.Abs(wheelAngle))
			{
				wheelAngle = 0;
			}else{
				if(wheelAngle > 0)
				{
					wheelAngle -= applyRotation;
				}else{
					wheelAngle += applyRotation;
				}
			}
		} else {
			// isReset stops Update's calls here until the next press.
			wheelAngle = 0;
			wheelAngleScaledToOne = 0;
			doSteeringWidgetRotation();
			isReset = true;
			Menu.direksiyonDuzelt = false;
		}
	}

	/// <summary>
	/// Leaves the widget's rotation alone; the next Update finds wheelAngle at zero and rotates it
	/// back.
	/// </summary>
	public void reset(){
		wheelAngleScaledToOne = 0;
		wheelAngle = 0;
		wheelOldAngle = 0;
		isReset = false;
		isPressed = false;
	}

	void log (string info){
	}
}
