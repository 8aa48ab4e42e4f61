/*
 * Receives pickups through Pickup collisions and applies them to the Player and Magnet components
 * on the same object, which Start looks up.
 */
using System;
using UnityEngine;

public class PlayerPickUp : MonoBehaviour
{

    [SerializeField] private GameObject _stunEffect;
    private Player player;
    private Magnet magnet;
    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Player>();
        magnet = GetComponent<Magnet>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    public void ApplyPickUp(Pickup.PickUpType type, float value)
    {
        switch (type)
        {
            case Pickup.PickUpType.DebuffStun:
                // The effect spawns 1 unit up, follows the player as a child and is destroyed
                // after the same time used as stunDuration, so it ends with the stun.
                var stunEffect = Instantiate(_stunEffect, transform.position + new Vector3(0,1,0), Quaternion.identity);
                stunEffect.transform.SetParent(this.transform, true);
                player.stunDuration = value;
                Destroy(stunEffect, value);
                break;
            case Pickup.PickUpType.SpeedUp:
                // value is the speed multiplier, while the 10-second duration is fixed here.
                player.applySpeedBuff(value, 10f);
                break;
            case Pickup.PickUpType.StrongerMagnet:
                // Both magnet power-ups ignore value and always pass 2 and 10.
                magnet.strengthPowerUp(2f,10f);
                break;
            case Pickup.PickUpType.WiderMagnet:
                Debug.Log("Magnet just got wider");
                magnet.rangePowerUp(2f, 10f);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }
}
