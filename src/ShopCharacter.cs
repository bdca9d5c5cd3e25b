/*
 * A shop carousel. Awake rebuilds the characters array from this object's children and the name
 * labels from each child's "CharacterName" child. Every frame, characters near the horizontal
 * screen centre grow toward maxScale, set FocusedCharacter and show their name, while the rest
 * shrink toward minScale and hide theirs. When audioWhenDrag is set, a clip plays as a different
 * character nears the centre.
 */
using UnityEngine;

public class ShopCharacter : MonoBehaviour {

	public Transform[] characters;
	public UILabel[] charNames;
	public float maxScale;
	public float minScale;
	public float speedScale;
	public float thresholdToCenter;
	public float thresholdToPlaySound;

	[Header("Audio move characters")]
	public bool audioWhenDrag;
	public AudioClip centerCharAudio;
	[Range(0.0f, 1.0f)]
	public float centerCharAudioVolume;

	AudioSource characterMovingSound;
	/// <summary>
	/// Starts at 0, so the first child plays no sound until another character has.
	/// </summary>
	int lastFocusedChar;

	void Awake () {
		GetAllCharacters ();
		GetAllNames ();
		lastFocusedChar = 0;
	}

	// Update is called once per frame
	void Update () {
		if (audioWhenDrag) {
			PlayMovingSound ();
		}
		FocusCharacter ();
	}

	void GetAllCharacters(){
		// Replaces the inspector contents with the children in hierarchy order, so an index here
		// is a child's position.
		System.Array.Resize (ref characters, transform.childCount);
		int i = 0;
		foreach (Transform t in transform) {
			characters [i] = t;
			i++;
		}
	}

	void GetAllNames(){
		// A label is taken only from a child named exactly "CharacterName".
		System.Array.Resize (ref charNames, characters.Length);
		for (int i = 0; i < charNames.Length; i++) {
			foreach (Transform t in characters [i]) {
				if (t.name == "CharacterName") {
					charNames [i] = t.GetComponent<UILabel> ();
				}
			}
		}
	}

	void FocusCharacter(){
		for (int i = 0; i < characters.Length; i++) {
			Vector3 position = Camera.main.WorldToScreenPoint (characters [i].position);
			// Example: screen width 1080 gives centre 540, and threshold 50 focuses x between 490
			// and 590. If several characters qualify, the last one in the array ends as
			// FocusedCharacter.
			if (Screen.width/2 - position.x < thresholdToCenter && Screen.width/2 - position.x > -thresholdToCenter) {
				// Lerp with deltaTime times speedScale eases the scale toward the target over
				// several frames rather than snapping.
				characters [i].localScale = Vector3.Lerp (characters [i].localScale, new Vector3 (maxScale, maxScale, maxScale), Time.deltaTime * speedScale);
				GameDataSingleton.GetInstance.FocusedCharacter = i;
				charNames [i].gameObject.SetActive (true);
			} else {
				characters [i].localScale = Vector3.Lerp (characters [i].localScale, new Vector3 (minScale, minScale, minScale), Time.deltaTime * speedScale);
				charNames [i].gameObject.SetActive (false);
			}
		}
	}

	void PlayMovingSound () {
		for (int i = 0; i < characters.Length; i++){
			Vector3 position = Camera.main.WorldToScreenPoint (characters [i].position);
			// A sound starts only when a character is within thresholdToPlaySound, differs from
			// the last one that played and characterMovingSound is null. The index is recorded so
			// the same character does not retrigger.
			if (Screen.width/2 - position.x < thresholdToPlaySound && Screen.width/2 - position.x > -thresholdToPlaySound && characterMovingSound == null && i != lastFocusedChar) {
				lastFocusedChar = i;
				characterMovingSound = GameDataSingleton.GetInstance.audioManager.Play (centerCharAudio, Vector3.zero, centerCharAudioVolume, false);
			}
		}
	}

}
