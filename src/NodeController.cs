using UnityEngine;

/// <summary>
/// Draws a line from this node to nextNode each frame so the line follows both when either moves.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class NodeController : MonoBehaviour {

    LineRenderer line;
    public GameObject nextNode;

    // Use this for initialization
    void Start () {
        line = GetComponent<LineRenderer>();
        // A high sorting order keeps the line drawn above the sprites.
        line.sortingOrder = 103;
    }

    // Update is called once per frame
    void Update()
    {
        // Casting to Vector2 drops z, so both ends lie on the z = 0 plane.
        line.SetPosition(0, (Vector2)transform.position);
        line.SetPosition(1, (Vector2)nextNode.transform.position);
    }

}
