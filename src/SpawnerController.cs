/*
 * Spawns random objects at the spawner's height at a fixed interval while GV.Instance.CanoSpeed is
 * positive, and keeps every spawned object in a list. Each SpawnObjects run spawns one object,
 * waits baseSpawnRate and then starts itself again. When the speed is not positive it stops all
 * coroutines on this component. ChangeAllObjectsToCoin starts a timed Midas mode that forces
 * prefab 2 and converts the tracked objects, and DestroyAllEnemies removes every tracked object
 * that is still alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnerController : MonoBehaviour {

    public GameObject[] objectPrefab;

   
    [HideInInspector]
    public float baseSpawnRate = 1.0f; // thoi gian spawn ...

    public GameObject wall;
    /// <summary>
    /// Set by the first spawner to start; any later spawner destroys itself.
    /// </summary>
    public static SpawnerController instance;

    List<GameObject> objs;
    public bool isMidas;
    float midasDuration = 3f;
    Vector2 spawnPos;

    /// <summary>
    /// The sign flips after each island so that islands alternate sides.
    /// </summary>
    int switchPosIsland = 1;
    int itemCount, islandCount;

    void Start () {
        // init list
        objs = new List<GameObject>();
        Singleton();
        // khoi dong spawn object; a duplicate, destroyed above, spawns nothing
        if (instance == this)
            StartCoroutine(SpawnObjects());
    }

    void Singleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }

    public IEnumerator SpawnObjects()
    {
        
        if (GV.Instance.CanoSpeed > 0) // dieu kien de spawn
        {
            int objIdx;
            if (!isMidas)
            {
                objIdx = Random.Range(0, 10);
                // Random.Range(0, 10) yields 0 to 9. While itemCount is 1 to 21, a roll of 8 or 9
                // is rerolled to 0 to 7 but still counted. For example, at count 0 a roll of 8 is
                // kept and the count becomes 1; a following 9 is rerolled and the count becomes 2.
                if(objIdx == 8 || objIdx == 9)
                {
                    if (itemCount != 0 && itemCount <= 21)
                    {
                        objIdx = Random.Range(0, 8);
                    }    
                    itemCount++;
                }
                else if (itemCount > 1)
                {
                    itemCount = 0;
                }

            }
            else
                objIdx = 2; // neu trigger midas => spawn traicay(objIdx = 2)
            // island: vi tri x = wall.pos.x * switchpositonisland(tranh island bi lap lai vi tri)
            if (objIdx == 7)
            {
                // With a wall x of 3, islands land at -2.5, then 2.5, then -2.5.
                spawnPos = new Vector2((-wall.transform.position.x + 0.5f) * switchPosIsland, transform.position.y);
                switchPosIsland = -switchPosIsland;
            }
            else
            {
                
                // Keeps spawns one unit inside the walls; a wall x of 3 gives x between -2 and 2.
                spawnPos = new Vector2(Random.Range(-wall.transform.position.x + 1, wall.transform.position.x - 1), transform.position.y);
            if (islandCount > 3)
            {
                islandCount = 0;
            }
        }
        GameObject obj = Instantiate(objectPrefab[objIdx], spawnPos, objectPrefab[objIdx].transform.rotation);
            objs.Add(obj);        
            yield return new WaitForSeconds(baseSpawnRate);
            StartCoroutine(SpawnObjects());
        }
        else
        {
            StopAllCoroutines();
        }

    }

    IEnumerator CountDown(float midasDuration)
    {
        yield return new WaitForSeconds(midasDuration);
        isMidas = false;
    }

    public void ChangeAllObjectsToCoin()
    {
        if (!isMidas)
        {
            // CountDown clears isMidas after midasDuration seconds, and calls made during Midas do
            // nothing.
            StartCoroutine(CountDown(midasDuration));
            isMidas = true;

            for (int i = 0; i < objs.Count; i++)
            {
                if (objs[i] != null && objs[i] != objectPrefab[2] && !objs[i].CompareTag("midas"))
                {
                       // Replacement coins are not added to objs.
                       Instantiate(objectPrefab[2], objs[i].transform.position, objectPrefab[2].transform.rotation);
                       Destroy(objs[i]);   
                }
            }
        }
    }

    public void DestroyAllEnemies()
    {
        for (int i = 0; i < objs.Count; i++)
        {
            // Entries already destroyed stay in the list, hence the null check.
            if (objs[i] != null)
                Destroy(objs[i].gameObject );
        }
    }

}
