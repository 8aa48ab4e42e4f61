/*
 * Orbits three star transforms around their parent on a unit circle in the local XZ plane. Each
 * star keeps its own angle, so the serialized starting angles set their spacing, e.g. 0, 120 and
 * 240 for an even spread.
 */
using UnityEngine;

public class StunEffect : MonoBehaviour
{
    [SerializeField]
    private float _angleStar1;
    [SerializeField]
    private float _angleStar2;
    [SerializeField]
    private float _angleStar3;
    [SerializeField]
    private float _speedStars;

    [SerializeField]
    private Transform _star1;
    [SerializeField]
    private Transform _star2;
    [SerializeField]
    private Transform _star3;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Angles advance by _speedStars degrees per second and wrap at 360; at a speed of 180 and
        // 60 fps each frame adds 3°.
        _angleStar1 = (_angleStar1 + Time.deltaTime * _speedStars) % 360;
        _angleStar2 = (_angleStar2 + Time.deltaTime * _speedStars) % 360;
        _angleStar3 = (_angleStar3 + Time.deltaTime * _speedStars) % 360;

        // Deg2Rad converts the angle because Cos and Sin take radians.
        _star1.localPosition = new Vector3(Mathf.Cos(_angleStar1 * Mathf.Deg2Rad), 0, Mathf.Sin(_angleStar1 * Mathf.Deg2Rad));
        _star2.localPosition = new Vector3(Mathf.Cos(_angleStar2 * Mathf.Deg2Rad), 0, Mathf.Sin(_angleStar2 * Mathf.Deg2Rad));
        _star3.localPosition = new Vector3(Mathf.Cos(_angleStar3 * Mathf.Deg2Rad), 0, Mathf.Sin(_angleStar3 * Mathf.Deg2Rad));
    }
}
