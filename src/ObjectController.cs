/*
 * Sets up each spawned obstacle or pickup from its objectType. Fish get a box collider fitted to
 * their sprite and a random animation, islands and floats pick a random sprite, and coins remove
 * themselves after five seconds. Each frame, horizontal fish drift right and TREEHOR objects move
 * down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectController : MonoBehaviour {

    public ObjectsType objectType;
    int direction = 1, rd;
    float speed = 1.2f;
    public GameObject wall;
    public Sprite[] islandSprites, floatSprites;

    void Awake()
    {
        if (objectType == ObjectsType.ROTATEFISH || objectType == ObjectsType.MOVEHORFISH)
        {
            GetComponent<BoxCollider2D>().size = GetComponent<SpriteRenderer>().bounds.size;

            // The int overload of Random.Range excludes its maximum, so fishIdx is 1 to 4.
            rd = Random.Range(1, 5);
            GetComponent<Animator>().SetInteger("fishIdx", rd);
        }
    }

    // Use this for initialization
    void Start () {        
        rd = Random.Range(-5, 5);

        if (objectType == ObjectsType.ISLAND)
        {
            // Index 0 to 3, so islandSprites needs at least four entries; the collider is added
            // after the sprite so its outline follows the chosen shape.
            rd = Random.Range(0, 4);
            GetComponent<SpriteRenderer>().sprite = islandSprites[rd];
            gameObject.AddComponent<PolygonCollider2D>();
            GetComponent<PolygonCollider2D>().isTrigger = true;
        }
        if (objectType == ObjectsType.FLOAT)
        {
            rd = Random.Range(0, 2);
            GetComponent<SpriteRenderer>().sprite = floatSprites[rd];
        }
            StartCoroutine(DestroyCoinPack());
    }

    IEnumerator DestroyCoinPack()
    {
        // Scaled time, so the countdown stops while the game is paused.
        yield return new WaitForSeconds(5);
        if (gameObject != null && objectType == ObjectsType.COIN)
        {
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
        
        if (objectType == ObjectsType.MOVEHORFISH)
        {
            transform.Translate(Vector2.right * 1.5f * Time.deltaTime);

        }
        if (objectType == ObjectsType.TREEHOR)
        {
            transform.Translate(Vector2.down * Time.deltaTime);


        }
    }

    /// <summary>
    /// Serialized by position, so reordering these changes the type of objects already set up in
    /// scenes and prefabs.
    /// </summary>
    public enum ObjectsType { 
        TREEHOR,
        TREEVER,
        ROTATEFISH,
        MOVEHORFISH,
        COIN,
        ISLAND,
        FLOAT
    }
}
