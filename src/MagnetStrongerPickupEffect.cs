/*
 * Grows the object from zero to its authored uniform scale at _zoomSpeed units per second, then
 * stops; the object is destroyed 1.5 seconds after Start whether or not it has finished growing.
 */
using UnityEngine;

public class MagnetStrongerPickupEffect : MonoBehaviour
{
    [SerializeField]
    private float _zoomSpeed = 1f;

    private bool _hasReachedFinalForm = false;
    private float _targetScale;

    private void Start()
    {
        // The three cyclic differences sum to zero, so any unequal scale makes at least one
        // positive; for example (1, 2, 3) fails on z - x = 2.
        if (transform.localScale.x - transform.localScale.y > Mathf.Epsilon ||
            transform.localScale.y - transform.localScale.z > Mathf.Epsilon ||
            transform.localScale.z - transform.localScale.x > Mathf.Epsilon)
        {
            throw new System.ArgumentException("Alle Skalierkoordinaten müssen übereinstimmen.");
        }
        else
        {
            // The authored x scale becomes the target before the object is collapsed to zero.
            _targetScale = transform.localScale.x;
            transform.localScale = Vector3.zero;
        }
        
        Destroy(gameObject, 1.5f);
    }

    private void Update()
    {
        if (_hasReachedFinalForm)
            return;

        var scale = transform.localScale.x;
        var newScale = scale + (_zoomSpeed * Time.deltaTime);

        // The assignment latches the flag and clamps overshoot: with target 1, scale 0.98 and a
        // step of 0.05, 1.03 becomes exactly 1.
        transform.localScale = (_hasReachedFinalForm = (newScale >= _targetScale))
            ? new Vector3(_targetScale, _targetScale, _targetScale)
            : new Vector3(newScale, newScale, newScale);
    }
}
