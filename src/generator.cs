/*
 * Fills an X/Z grid with copies of prefabs from a chosen index range of the list, stopping once
 * objectsToCreate copies have been kept. Start clamps the range and launches create, which sweeps
 * the grid cells and hands the chosen ones to createObj. createObj spawns a prefab and asks
 * checkArea whether colliders already occupy that spot. Rejected copies are destroyed; kept ones
 * go into createdObjs, whose count ends the sweep.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class generator : MonoBehaviour
{
    /// <summary>
    /// Index range into objects; max is exclusive, so the defaults 0 and 5 pick among the first
    /// five prefabs.
    /// </summary>
    [Serializable]
    public class rangeValues
    {
        public int min;
        public int max = 5;
    }

    [Serializable]
    public class gridSize
    {
        public int x = 10;
        public int z = 10;
    }

    [Space(5)]
    [Header(
        "1.Ile obiektów stworzyć? ---------------------------------------"
    )]
    public int objectsToCreate = 10; //Ilość obiektów do stworzenia
    [Space(5)]
    [Header(
        "2.W jakim zakresie? Z listy obiektów. ---------------------------"
    )]
    public rangeValues selectRange;
    [Space(5)]
    [Header(
        "3.Długość i głębokość siatki X/Z -------------------------------"
    )]
    public gridSize sizeOfGrid;
    [Space(5)]
    [Header(
        "4.Czy obiekty układać w sposób losowy? -------------------------------"
    )]
    public bool randomize = true;
    [Space(5)]
    [Header(
        "5.Lista obiektów do stworzenia ---------------------------------"
    )]
    public List<GameObject> objects = new List<GameObject>();
    private List<GameObject> createdObjs = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the exclusive upper index inside the list, e.g. max 5 with three prefabs becomes
        // 3.
        if(selectRange.max > objects.Count)
        {
            selectRange.max = objects.Count;
        }

        StartCoroutine("create");
    }

    /// <summary>
    /// Nothing is yielded before the end, so the whole generation runs inside the StartCoroutine
    /// call.
    /// </summary>
    IEnumerator create()
    {
        // Repeats the grid sweep so randomized passes, which skip most cells, get more chances to
        // reach the count.
        for (int i = 0; i < objectsToCreate; i++)
        {
            for (int x = 0; x < sizeOfGrid.x; x++)
            {
                for (int z = 0; z < sizeOfGrid.z; z++)
                {
                    if (createdObjs.Count < objectsToCreate)
                    {
                        if(randomize){
                            // Integer Range excludes 5, so each cell has a one-in-five chance per
                            // pass.
                            if (UnityEngine.Random.Range(0,5) == 1){
                                createObj(x,z);
                            }
                        }
                        else{
                            createObj(x,z);
                        }
                    }
                    //Przerywamy pętle jeżeli stworzono wystarczającą liczbę obiektów
                    else
                    {
                        // Leaves only the z loop; the outer loops keep running but place nothing
                        // more.
                        break;
                    }
                }
            }
            
        }
        
        yield break;
    }

    void createObj(int p, int q)
    {
        //Tworzenie obiektu w zakresie >= min && < max
        GameObject xObj = UnityEngine.Object.Instantiate(objects[UnityEngine.Random.Range(selectRange.min, selectRange.max)], Vector3.zero, Quaternion.identity);

        // Cells sit 20 units apart, e.g. cell (3, 2) lands at (60, 0, 40).
        xObj.transform.position = new Vector3(p * 20, 0, q * 20);
        
        //Dezaktywowanie nieruchomego drzewka wizualnego
        xObj.transform.GetChild(0).gameObject.SetActive(false);

        //Sprawdzanie aktualnego obszaru
        if (checkArea(xObj))
        {
            //Dodajemy obiekt do listy istniejących
            createdObjs.Add(xObj);
            //Włączamy drzewko wizualne
            xObj.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            //Usuwamy obiekt
            Destroy(xObj);
        }
    }


    /// <summary>
    /// Casts upward rays 10 units long from 1 below the object, at x and z offsets of -10, 0 and
    /// 10, reaching halfway to neighbouring cells; any hit rejects the spot.
    /// </summary>
    bool checkArea(GameObject xProxy)
    {
        for (int r = -10; r<20;r+=10)
        {

            //Raycast w pionie po osi x
            Physics.Raycast(new Vector3(xProxy.transform.position.x + r, xProxy.transform.position.y - 1, xProxy.transform.position.z), xProxy.transform.up, out RaycastHit hitx, 10);
            Debug.DrawRay(new Vector3(xProxy.transform.position.x + r, xProxy.transform.position.y - 1, xProxy.transform.position.z), xProxy.transform.up * 10, Color.green, 1f);
            if (hitx.collider != null) return false;

            for (int q = -10; q < 20; q += 10)
            {
                //Raycast w pionie po osi z
                Physics.Raycast(new Vector3(xProxy.transform.position.x + r, xProxy.transform.position.y - 1, xProxy.transform.position.z + q), xProxy.transform.up, out RaycastHit hitz, 10);
                Debug.DrawRay(new Vector3(xProxy.transform.position.x + r, xProxy.transform.position.y - 1, xProxy.transform.position.z + q), xProxy.transform.up * 10, Color.green, 1f);
                if (hitz.collider != null) return false;
            }
        }
        return true;
    }
}
