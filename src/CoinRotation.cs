/*
 * Flip-book animation: each enable restarts at the first frame and a coroutine advances through
 * frames every intervale seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinRotation : MonoBehaviour
{
    private int index;
    public Sprite[] frames;
    public float intervale;

    SpriteRenderer spriteRenderer;

    void OnEnable()
    {
        index = 0;
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        StartCoroutine(RotateCoin());
    }

    public IEnumerator RotateCoin()
    {
        while(true)
        {
            spriteRenderer.sprite = frames[index];
            // Wraps after the last frame; with 4 frames the order is 0, 1, 2, 3, 0.
            index = (index + 1) % frames.Length;
            yield return new WaitForSeconds(intervale);
        }
    }
}
