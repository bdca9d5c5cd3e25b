using UnityEngine;

/*
 * Script assigned to halo of player. Moves halo.
 */
public class Halo : MonoBehaviour
{
  //Player reference
  [SerializeField] public GameObject player;
	private Vector3 aux;
	//Translation velocity
  [SerializeField] public float delay = 0.06f;
	
	private void OnEnable() {
    //Initial position
    aux = new Vector3(-15, 0.3f, 0);
	}

  private void Update() {
		//Goes to player x position
		aux.x = Mathf.Lerp(transform.position.x, player.transform.position.x+1.8f, delay);
    // Only x follows the player; y and z stay at the values set in OnEnable.
    transform.position = aux;
  } 
}
