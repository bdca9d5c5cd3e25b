using UnityEngine;

public class BackgroundScroller : MonoBehaviour
{
    public float scrollSpeed;
    public float tileSize;

    private Vector3 startPosition;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Mathf.Repeat wraps the offset into [0, tileSize), so the scenery jumps back one tile and
        // loops seamlessly; tileSize must be positive.
        transform.position = startPosition + Vector3.left * Mathf.Repeat(Time.time * scrollSpeed, tileSize);
    }
}
