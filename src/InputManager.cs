using UnityEngine;

/*
 * Script used to handle player and wheel movement when touching the screen.
 */public class InputManager : MonoBehaviour {
	//The velocity used for translation
	public float speed = 10.0f;
	private Vector3 pos;
	//Bool used when the game is on tutorial mode
	private bool tutorial;
	
	// Use this for initialization
	void Start () {
		pos=new Vector3();
		tutorial = GameManager.Instance.ShowTutorial;
	}
	
	void Update () {
		//If touching the screen, update the position to the position of the touch (next frame lerp to this position)
		if (Input.touchCount > 0) {
			pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			// The touch only sets the x target; height is kept and z is flattened onto the play
			// plane.
			pos.y = transform.localPosition.y;
			pos.z = 0;
			// The car moves a share of the gap each frame, Time.deltaTime*speed, so it eases
			// toward the finger instead of jumping.
			transform.localPosition = Vector3.Lerp(transform.localPosition, pos, Time.deltaTime*speed);
			if(tutorial){
				// The tutorial advances only while the screen is touched; reaching step 4 stops
				// these checks for the rest of this object's life.
				switch(TutorialManager.Instance.CurrentStep){
				case 1:
					TutorialManager.Instance.StartStep2();
					break;
				case 2:
					if(TutorialManager.Instance.CheckStep2(pos.x)){
						TutorialManager.Instance.StartStep3();
					}
					break;
				case 3:
					break;
				case 4:
					tutorial = false;
					break;
				}
			}
		}
	}
}
