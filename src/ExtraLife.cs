using UnityEngine;

public class ExtraLife : MonoBehaviour
{
    public AnimationCurve anim;
    private float time;
    Vector3 aux;

    // Start is called before the first frame update
    void Start()
    {
        time = 0f;
        aux = new Vector3(1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Restarts the curve every second or so, so the pulse loops; the curve should cover time 0
        // to 1.
        if (time > 1)
        {
            time = 0;
        }
        time += Time.deltaTime;
        aux.x = aux.y = anim.Evaluate(time);
        transform.localScale = aux;

    }
}
