/*
 * Keeps a deltaTime field that starts at zero; it has no methods.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

}
