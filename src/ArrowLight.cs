/*
 * Blinks the object's sprite: Start launches an endless coroutine that hides the sprite at once,
 * then flips its visibility every second.
 */
using UnityEngine;

public class ArrowLight : MonoBehaviour {
    private SpriteRenderer sprite;
    private bool active;

    private void Start() {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        active = false;
        StartCoroutine(SwitchLight());
    }

    public System.Collections.IEnumerator SwitchLight() {
        while (true) {
            sprite.enabled = active;
            active = !active;
            yield return new WaitForSeconds(1f);
        }
    }
}
