using UnityEngine;

public class ParticleController : MonoBehaviour {

    public GameObject proton;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.RotateAround(proton.transform.position, Vector3.back, 50 * Time.deltaTime);
    }

}
