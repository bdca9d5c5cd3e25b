using UnityEngine;

public class GameStateLabels : MonoBehaviour {

	CoreLogic logic;
	UILabel stateLabel;
	// Use this for initialization
	void Awake () {
		stateLabel = GetComponent<UILabel>();
		// Uses the first CoreLogic the scene search returns.
		logic = (CoreLogic) FindObjectOfType( typeof (CoreLogic));
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, so the label follows state without subscribing to notifications.
		stateLabel.text = "State: " + logic.currentLevelState.ToString();
	}
}
