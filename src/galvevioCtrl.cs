/*
 * Sends random children toward the sea one at a time. Each one waits until it is lookingAtSea,
 * then walks, leaves this parent and faces the cywilsSwim instance, with a five to ten second
 * pause between picks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class galvevioCtrl : MonoBehaviour
{
    public static galvevioCtrl getInstance;
    // Start is called before the first frame update
    void Start()
    {
        getInstance = this;   
        StartCoroutine("getRandomGalvevio");
    }

    IEnumerator getRandomGalvevio()
    {
        // The loop ends once this object is destroyed.
        while (this)
        {
            if(transform.childCount>0)
            {
                Transform galvevio = transform.GetChild(Random.Range(0, transform.childCount));
                print(galvevio.name);
                yield return new WaitUntil(()=> galvevio.GetComponent<randomizeAnimatorSpeed>().lookingAtSea);
                galvevio.GetComponent<Animator>().SetBool("swim", true);
                galvevio.GetComponent<Animator>().Play("HumanoidWalk", 0);
                // Unparenting removes it from the pool, so it is never picked again.
                galvevio.SetParent(null);
                galvevio.LookAt(cywilsSwim.getInstance.transform);
                yield return new WaitForSeconds(Random.Range(5f,10f));
            }
            else
            {
                // With no children left, it checks again next frame.
                yield return null;
            }
        }
    }
}
