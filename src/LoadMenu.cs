using UnityEngine;

public class LoadMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Passes scene build index 1 to the loading screen at startup.
        LoadingScreenManager.LoadScene(1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
