/*
 * Each frame moves every direct child forward at a speed rolled anew between 1 and 5 units per
 * second, turning it one degree per second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class fishesCtrl : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        for (int i=0;i<transform.childCount;i++) {
            Transform go = transform.GetChild(i);
            go.position += go.forward * UnityEngine.Random.Range(1f,5f) * Time.deltaTime;
            go.RotateAround(go.position, go.up, 1f * Time.deltaTime);
        }
    }
}
