using System.Collections;
using UnityEngine;

public class Crank : MonoBehaviour
{
    private static Crank instance = null;

    public Sprite[] frames;

    SpriteRenderer spriteRenderer;

    public static Crank Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// A duplicate destroys its object and leaves instance as it is.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Plays the frames once at 0.05 seconds each, leaving the last frame shown.
    /// </summary>
    public IEnumerator Rotate()
    {
        for(int i=0; i <frames.Length; i++)
        {
            spriteRenderer.sprite = frames[i];
            yield return new WaitForSeconds(0.05f);
        }
    }

}
