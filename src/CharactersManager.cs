/*
 * Applies the selected character's look to the player car: the texture, both wheel sprites and
 * positions, the Jelly mesh size and the collider offset. All of these are read from parallel
 * arrays at the same index. This runs at Start with the saved SelectedCharacter and again on each
 * oncharacterselected notification.
 */
using UnityEngine;

public class CharactersManager : MonoBehaviour {

	/// <summary>
	/// Every array below is indexed by the character index, so each must be longer than the highest
	/// selectable index.
	/// </summary>
	public Sprite [] carSprites;
	public Sprite [] wheelsSprites;
	public Vector2 [] leftWheelPosition;
	public Vector2 [] rightWheelPosition;
	public float [] width;
	public float [] height;
	public GameObject halo;
	public PlayerController player;

	void Awake(){
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (SelectNewCharacter), NotificationTypes.oncharacterselected);
	}

	void Start(){
		SelectCharacter (GameDataSingleton.GetInstance.SelectedCharacter);
	}



	void SelectCharacter(int index){
		// Only character 11 shows the halo, and every other index hides it.
		if (index == 11)
			halo.SetActive (true);
		else
			halo.SetActive (false);
		
		player.carMeshRenderer.material.mainTexture = carSprites [index].texture;
		player.leftWheelSprite.sprite = wheelsSprites [index];
		player.rightWheelSprite.sprite = wheelsSprites [index];
		player.leftWheelPosition.localPosition = leftWheelPosition [index];
		player.rightWheelPosition.localPosition = rightWheelPosition [index];
		Jelly.Instance.width = width [index];
		Jelly.Instance.height = height [index];
		Jelly.Instance.StartMesh ();
		Vector2 offset;
		offset.y = 0.5f;

		// Indices 9 and 11 get a collider x offset of 0.3, and all others get 0.05; y is 0.5 in
		// every case.
		switch(index){
		case 9:
			offset.x = 0.3f;
			player.collid.offset = offset;
			break;
		case 11:
			offset.x = 0.3f;
			player.collid.offset = offset;
			break;
		default:
			offset.x = 0.05f;
			player.collid.offset = offset;
			break;
		}

	}


	void ResetCharacter(Notification note){
	}

	void SelectNewCharacter(Notification note){
		SelectCharacter (GameDataSingleton.GetInstance.SelectedCharacter);
	}

}
