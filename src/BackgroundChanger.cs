/*
 * Picks one background at random when the scene wakes and keeps spawning random obstacles on a
 * timer. Both choices draw an integer and take the entry whose inclusive min–max range contains
 * it. Spawning starts once Time.time passes 11 seconds. After that it repeats every 3 to 6 whole
 * seconds, plus a 0.5 to 1.5 second delay inside Spawn, and each spawned object is destroyed after
 * 7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObstacleSpawner
{
    public GameObject spawnObject;
    public int minRangeProbability;
    public int maxRangeProbability;
}

[System.Serializable]
public class BackgroundPrecedence
{
    public GameObject bg;
    public int minRangeProb;
    public int maxRagneProb;
}

public class BackgroundChanger : MonoBehaviour
{
    public static BackgroundChanger _instance = null;
    public GameObject[] backgrounds;
    public int randomIndex;
    private int lastValue;
    public ObstacleSpawner[] SpawnerObjects;
    public Transform spawnPoint;

     public BackgroundPrecedence[] bgPrecedenceOrder;

    void Awake()
    {
        // Destroy(this) removes only this component, not its GameObject, and ChangeBackground
        // still runs afterwards.
        if(_instance == null)
            _instance = this;
        else
            Destroy(this);
        ChangeBackground();
    }

    private float nextSpawnTime = 11f;
    private float timeRate = 3f;

    void Update()
    {
        if (Time.time > nextSpawnTime)
        {
            nextSpawnTime = Time.time + Random.Range(3 , 7);
            StartCoroutine(Spawn());
        }
    }

    /* method to avoid same number repetition*/
    public int AvoidSameRepetition(int min, int max)
    {
        int i = Random.Range(min, max);
        // Rerolls until the draw differs from the last returned value, so two calls in a row never
        // return the same number; lastValue starts at 0.
        while (lastValue == i)
            i = Random.Range(min, max);
        lastValue = i;
        return lastValue;
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(Random.Range(.5f , 1.5f));
        // Draws 0 to 142; only the first spawner whose range holds the number is used, and if none
        // does, objSpawned stays null.
        int randNum = Random.Range(0, 143);
        GameObject objSpawned = null;
        for(int i = 0 ; i< SpawnerObjects.Length ; i++)
        {
            if (randNum >= SpawnerObjects[i].minRangeProbability && randNum <= SpawnerObjects[i].maxRangeProbability)
            {
                // X is a whole number between -30 and 30 because of the floor; y comes from
                // spawnPoint.
                objSpawned = Instantiate(SpawnerObjects[i].spawnObject, new Vector2(Mathf.Floor(Random.Range(-30f, 30f)), spawnPoint.position.y), Quaternion.identity);
                break;
            }
        }
        
        Destroy(objSpawned, 7f);
    }
    
    public void ChangeBackground()
    {   
        // Draws 0 to 129. Every matching entry hides all backgrounds and then shows its own, so
        // with overlapping ranges the last match wins; with no match, nothing changes.
        int rand = Random.Range(0, 130);
        for(int i = 0; i< bgPrecedenceOrder.Length ;i++){
            if(rand >= bgPrecedenceOrder[i].minRangeProb && rand <= bgPrecedenceOrder[i].maxRagneProb)
            {
                foreach(BackgroundPrecedence ele in bgPrecedenceOrder)
                {
                    ele.bg.SetActive(false);
                }
                bgPrecedenceOrder[i].bg.SetActive(true);
            }
        }
    }
}
