/*
 * Makes a shadow pulse forever from Start by switching its x scale between its starting value and
 * 0.1 less every intervale seconds; for example, a starting x of 1.2 alternates between 1.1 and
 * 1.2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShadowRattle : MonoBehaviour
{
    bool moreScale;
    Vector3 scale;
    float bigScale;
    float smallScale;
    public float intervale=1;

    void Start()
    {
        moreScale = true;
        bigScale = transform.localScale.x;
        smallScale = bigScale - 0.1f;
        // y and z are forced to 1, whatever the object's starting scale.
        scale = new Vector3(1, 1, 1);

	StartCoroutine(Rattle());
    }

    public IEnumerator Rattle()
    {
        while(true)
        {
            if(moreScale)
            {
                scale.x = smallScale;
                moreScale = false;
            }
            else
            {
                scale.x = bigScale;
                moreScale = true;
            }
            transform.localScale = scale;

            yield return new WaitForSeconds(intervale);
        }
    }
}
