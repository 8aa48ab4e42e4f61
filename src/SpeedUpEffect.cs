using UnityEngine;

public class SpeedUpEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The effect removes itself 0.75 seconds after spawning.
        Destroy(this.gameObject, 0.75f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
