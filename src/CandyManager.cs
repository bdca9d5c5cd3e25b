using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds candy sprites; index 0 is used for the extra life, the rest for random candies.
/// </summary>
public class CandyManager : MonoBehaviour
{
    private static CandyManager instance = null;

    public List<Sprite> candiesSprites;

    public static CandyManager Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        // A duplicate destroys its object and leaves instance as it is.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }
}
