/*
 * Tracks who is swimming. After a delay it adds one random child of the galvevioCtrl instance to
 * the list, and every layer-13 collider entering this trigger is flagged swimming and added too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cywilsSwim : MonoBehaviour
{
    public static cywilsSwim getInstance;
    public List<Transform> cywilsInTheSea = new List<Transform>();
    IEnumerator Start()
    {
        getInstance = this;
        // The delay lets galvevioCtrl.Start assign getInstance before it is read.
        yield return new WaitForSeconds(1);
        cywilsInTheSea.Add(galvevioCtrl.getInstance.transform.GetChild(Random.Range(0, galvevioCtrl.getInstance.transform.childCount)));
    }
    void OnTriggerEnter(Collider coll)
    {
        // The swimming flag stops a collider from being added twice on repeated entries.
        if(coll.gameObject.layer==13 && !coll.GetComponent<randomizeAnimatorSpeed>().swimming)
        {
            coll.GetComponent<randomizeAnimatorSpeed>().swimming = true;
            cywilsInTheSea.Add(coll.transform);
            coll.transform.GetComponent<Animator>().Play("swimAround", 0);
            // Kinematic, so physics no longer moves it.
            coll.transform.GetComponent<Rigidbody>().isKinematic = true;
            coll.GetComponent<randomizeAnimatorSpeed>().StartCoroutine("setTarget");
        }
    }
}
