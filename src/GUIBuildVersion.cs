/*
 * Hides the UILabel on the same object each time it is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class GUIBuildVersion : MonoBehaviour
{
    void OnEnable()
    {
        UILabel label = GetComponent<UILabel>();

        label.enabled = false;
    }
}
