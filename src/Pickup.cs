/*
 * Hands its type and modifier to the touching player's PlayerPickUp, plays a sound, removes itself
 * and, if an effect is set, spawns that effect where it stood.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    public enum PickUpType
    {
        DebuffStun,
        SpeedUp,
        StrongerMagnet,
        WiderMagnet
    }
    
    [SerializeField] private PickUpType _type;
    [SerializeField] private float _pickUpModifier;
    [SerializeField] private GameObject _effect;

    private void Start()
    {
    }

    private void OnCollisionEnter(Collision col)
    {
        // Only objects tagged Player count, and they must also carry a PlayerPickUp component.
        if (col.gameObject.tag == "Player")
        {
          col.gameObject.GetComponent<PlayerPickUp>().ApplyPickUp(_type, _pickUpModifier);
          SoundManager.Instance.PlayPickupPlop();
          Destroy(gameObject);
          // Destroy takes effect at the end of the frame, so the position is still readable here.
          if(_effect != null)
             Instantiate(_effect, transform.position, Quaternion.identity);
            
        }
    }
}
