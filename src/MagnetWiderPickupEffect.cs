using UnityEngine;

/// <summary>
/// Spins both line objects about their local x axis at spreadSpeed degrees per second, without
/// limit.
/// </summary>
public class MagnetWiderPickupEffect : MonoBehaviour
{
    public GameObject lineLeft;
    public GameObject lineRight;
    public GameObject magnetSprite;
    public float spreadSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        lineLeft.transform.localEulerAngles += new Vector3(spreadSpeed * Time.deltaTime, 0f, 0f);
        lineRight.transform.localEulerAngles += new Vector3(spreadSpeed * Time.deltaTime, 0f, 0f);
    }
}
