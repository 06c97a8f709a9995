/*
 * Gives the object a random animation speed and, once per frame while lookingAround stays false,
 * casts a ray forward from one unit above it to set lookingAtSea by whether the first collider hit
 * is tagged "sea". setTarget faces the object at a random child of cywilsSwim's instance and
 * restarts once within 5 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class randomizeAnimatorSpeed : MonoBehaviour
{

    bool lookingAround;
    Animator anim;
    [HideInInspector]
    public bool lookingAtSea, swimming;
    Transform targetInSea;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // The float overload includes both ends, so speed lies in 1 to 1.5.
        anim.speed = Random.Range(1f, 1.5f);
        StartCoroutine("sea");

    }


    IEnumerator sea()
    {
        while (!lookingAround)
        {
            RaycastHit hit;
            // The return value is ignored, so a miss is detected below through the null collider.
            Physics.Raycast(transform.position + transform.up, transform.forward, out hit, Mathf.Infinity);

            if (hit.collider != null)
            {
                if (hit.collider.tag == "sea")
                {
                    Debug.DrawRay(transform.position + transform.up, transform.forward * 100, Color.green);
                    lookingAtSea = true;
                }
                else
                {
                    Debug.DrawRay(transform.position + transform.up, transform.forward * 100, Color.red);
                    lookingAtSea = false;
                }
            }
            else
            {
                Debug.DrawRay(transform.position + transform.up, transform.forward * 100, Color.red);
                lookingAtSea = false;
            }
            yield return null;
        }



    }

    IEnumerator setTarget()
    {
        // The int overload excludes the maximum: with 3 children, index is 0, 1 or 2.
        targetInSea = cywilsSwim.getInstance.transform.GetChild(Random.Range(0, cywilsSwim.getInstance.transform.childCount));

        // This only turns the object once, so the distance loop ends only if something else moves
        // it.
        transform.LookAt(targetInSea);
        while (Vector3.Distance(targetInSea.position, transform.position) > 5)
        {
            yield return null;
        }

        // Waits a frame, then restarts itself to pick the next target; a pick within 5 units
        // thus waits again instead of restarting at once without end.
        yield return null;
        StartCoroutine("setTarget");
    }
}
