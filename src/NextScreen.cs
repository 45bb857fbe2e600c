using UnityEngine;
using UnityEngine.SceneManagement;
public class NextScreen : MonoBehaviour
{
    public string nextScreen = "HomeScreen";
    public float countTime = 2f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Counts down per frame; once it reaches zero the load is requested, with 2 seconds as the
        // default delay.
        countTime -= Time.deltaTime;
        if (countTime <= 0)
        {
            SceneManager.LoadScene(nextScreen);
        }
    }
}
