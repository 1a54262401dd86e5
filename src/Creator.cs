/*
 * Spawns a random prefab at a random spawn point whenever a countdown reaches zero, then resets
 * the countdown to a new random delay. Update does the spawning and FixedUpdate does the counting
 * down.
 */
using UnityEngine;

public class Creator : MonoBehaviour
{
    [SerializeField] private GameObject[] Prefabs = new GameObject[6];
    [SerializeField] private Transform[] spawnPoints= new Transform[7];
    private System.Random rand;
    private float waitingtime;
    private int decisionPrefab;
    private int decisionSpawn;
    // Start is called before the first frame update
    void Start()
    {
        rand = new System.Random();
        // The first delay is 2 or 3 seconds, because the upper bound of Next is exclusive; later
        // delays are 1 or 2.
        waitingtime = rand.Next(2, 4);
    }

    // Update is called once per frame
    void Update()
    {
        if (waitingtime <= 0)
        {
            Debug.Log("New Enemy");
            decisionPrefab = rand.Next(0, 6);
            decisionSpawn = rand.Next(0, 7);
            Instantiate(Prefabs[decisionPrefab], spawnPoints[decisionSpawn].position, spawnPoints[decisionSpawn].rotation);
            waitingtime = rand.Next(1, 3);
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, deltaTime returns the fixed step, so the countdown tracks game time.
        waitingtime -= Time.deltaTime;
    }
}
