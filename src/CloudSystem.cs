/*
 * Spawns a random cloud prefab at a random point inside the configured box. It then waits a random
 * time between minWaitTime and maxWaitTime and repeats for as long as this component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CloudSystem : MonoBehaviour
{
    [SerializeField]
    private GameObject[] clouds;

    [SerializeField]
    private float minWaitTime;
    [SerializeField]
    private float maxWaitTime;
    //生成する大きさ
    [SerializeField]
    private float maxstartX, minstartX, maxstartY,
                    minstartY, maxStartZ, minStartZ;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Spawn");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Spawn()
    {
        // The integer Range excludes its upper bound, so every prefab can be picked; the array
        // must not be empty.
        Instantiate(clouds[Random.Range(0,clouds.Length)],
            new Vector3(Random.Range(minstartX, maxstartX),
            Random.Range(minstartY, maxstartY),
            Random.Range(minStartZ, maxStartZ)),
            Quaternion.identity);

        yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));
        // Each pass starts a new coroutine instead of looping, so only one chain of spawns is
        // running at a time.
        StartCoroutine("Spawn");
    }
}
