/*
 * Instantiates enemy prefabs at random spawn points and keeps a list of live instances.
 * StartSpawner starts a loop that waits five seconds, then adds one swat at a time,
 * delayBetweenSpawns apart, while the list is below maxPopulation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EnemySpawner : MonoBehaviour {

    public GameObject swat;
    public GameObject cop;

    public Transform[] spawnPoints;

    public int delayBetweenSpawns = 5;
    public int maxPopulation;

    /// <summary>
    /// Slots free up only through RemoveEnemyFromPopulation.
    /// </summary>
    List<GameObject> Population = new List<GameObject>();

    public void StartSpawner()
    {
        StartCoroutine(DelayedSpawner(swat));
    }
    
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Spawn(GameObject spawnObject, int spawnIndex)
    {
        GameObject newObject = (GameObject)Instantiate(spawnObject, spawnPoints[spawnIndex].position, Quaternion.identity);
        AddEnemyToPopulation(newObject);
    }

    /// <summary>
    /// Each spawn picks its own point, so points can repeat, and a count of zero or less spawns
    /// nothing.
    /// </summary>
    public void SpawnMultiple(GameObject spawnGameobject, int count)
    {
        System.Random rand = new System.Random();
        for (int i = 0; i < count; i++)
        {
            Spawn(spawnGameobject, rand.Next(0, spawnPoints.Length));
        }
    }
    IEnumerator DelayedSpawner(GameObject spawnObject)
    {
        yield return new WaitForSeconds(5f);
        System.Random rand = new System.Random();
        
        while (true)
        {
            int pointIndex = rand.Next(0, spawnPoints.Length);
            // With maxPopulation left at 0, the loop only yields each frame and spawns nothing.
            if (Population.Count < maxPopulation)
            {
                // With a delay of 5, the first spawn lands near 10 seconds and later ones about
                // every 5 seconds.
                yield return new WaitForSeconds(delayBetweenSpawns);
                Spawn(spawnObject, pointIndex);
            }
            yield return null;
        }
    }

    public void AddEnemyToPopulation(GameObject enemy)
    {
        Population.Add(enemy);
    }

    public void RemoveEnemyFromPopulation(GameObject enemy)
    {
        // List.Remove drops only the first match and does nothing when the enemy is absent.
        Population.Remove(enemy);
    }
}
