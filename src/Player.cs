/*
 * Drives one player: magnet input and facing run in Update, movement runs in FixedUpdate, and
 * timers track stun, the speed buff and the last player who hit this one. Start builds the input
 * axis names from playerID and controller, so both must be set before Start runs. Player 0 aims
 * with the mouse and uses raw movement axes, while other IDs use sticks with a 0.7 dead zone.
 * Start also splits the ScoreDisplay texts into this player's own text, tinted with its cap color,
 * and the others, which die() increments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody))]
public class Player : MonoBehaviour
{
    public enum ControllerType
    {
        xbox,
        thirdparty
    }
    public float speed = 5.0f;
    public float brakingSpeed = 5.0f;
    public float maxVelocityChange = 10.0f;
    public float maxSpeed = 5f;

    public float stunDuration;
    
    public int playerID;
    public int originalSpawnID;
    public Rigidbody magnetRigidbody;
    public Magnet magnet;
    public ControllerType controller;
    public GameObject worker;
    public PlayerPreference pref;
    public Player lastPlayerHit;
    private float resetTimePlayerHit = 5.0f;
    public float currentTimePlayerHit;

    private string inputHori;
    
    private string inputVert;
    private string inputDHori;
    private string inputDVert;

    private string inputCharger;

    private string inputDischarge;

    private string inputSwitcher;
    
    private Rigidbody rigid;

    private List<Text> otherDisplays;

    private bool switcherHold;

    private bool chargerHold;

    private float originalSpeed;
    private float originalMaxSpeed;
    private float speedBuffTime;

    private Vector3 jointDist;

    public void setCapColor(Color c)
    {
      // The cap color goes to material slot 2 and the cloth color to slot 0, the same slots
      // UIPlayerSelect tints.
      worker.GetComponent<Renderer>().materials[2].color = c;
    }
    public void setClothColor(Color c)
    {
        worker.GetComponent<Renderer>().materials[0].color = c;
    }

    /// <summary>
    /// The buff multiplies the current values, so buffs stack: speed 5 with two 2x buffs becomes
    /// 20, and the later timer replaces the earlier one before both values reset to the Start
    /// values.
    /// </summary>
    public void applySpeedBuff(float amt, float time)
    {
        speed *= amt;
        maxSpeed *= amt;
        speedBuffTime = time;
    }

    /// <summary>
    /// Adds one to every other player's score text, which must parse as an integer, and restores
    /// the hinge anchor saved in Start.
    /// </summary>
    public void die()
    {
        foreach (var display in otherDisplays)
        {
            display.text = string.Empty + (int.Parse(display.text) + 1);
        }
        
        var hingeJoint = GetComponentInChildren<HingeJoint>();
        hingeJoint.connectedAnchor = jointDist;
    }
    // Start is called before the first frame update  
    void Start()
    {
        if (magnet == null)
        {
            magnet = GetComponent<Magnet>();
        }
        rigid = GetComponent<Rigidbody>();

        // Names such as j2Horizontal must be defined as input axes, or Input lookups throw.
        inputHori = "j"+playerID+ "Horizontal";
        inputVert = "j"+playerID+ "Vertical";
        inputDHori = "j"+playerID+ "RHorizontal";

        inputSwitcher = "j" + playerID + "Switcher";
        if (controller == ControllerType.xbox)
        {
            inputDVert = "j"+playerID+ "RVertical";
            inputCharger = "j" + playerID + "Charger";
            inputDischarge = "j" + playerID + "Discharge";
        }
        else
        {
            inputDVert = "j"+playerID+ "RVerticalAlt";
            inputCharger = "j" + playerID + "ChargerAlt";
            inputDischarge = "j" + playerID + "DischargeAlt";
        }

        originalSpeed = speed;
        originalMaxSpeed = maxSpeed;

        otherDisplays = new List<Text>();
        // A display counts as this player's own when any of its spawnIDs equals originalSpawnID.
        foreach (var display in FindObjectsOfType<ScoreDisplay>())
        {
            bool isOwnDisplay = false;
            foreach (var id in display.spawnIDs)
            {
                if (id == originalSpawnID)
                {
                    isOwnDisplay = true;
                    break;
                }
            }
            var text = display.GetComponent<Text>();
            if (isOwnDisplay)
            {
                text.color = pref.capColor;
                text.enabled = true;
            }
            else
            {
                otherDisplays.Add(text);
            }
        }

        jointDist = GetComponentInChildren<HingeJoint>().connectedAnchor;
    }

    private bool onGround()
    {
        // The fourth argument is a layer mask, so only colliders on those layers within 2 units
        // below count as ground.
        if (Physics.Raycast(transform.position, Vector3.down, 2f, 513))
        {
            return true;
        }
        return false;
    }
    
     // Update is called once per frame
     void Update()
    {
        // The timer runs only while a hitter is recorded and clears both fields after 5 seconds;
        // assigning a new hitter does not restart it.
        if(lastPlayerHit != null)
        {
            currentTimePlayerHit += Time.deltaTime;
        }
        if(currentTimePlayerHit > resetTimePlayerHit)
        {
            currentTimePlayerHit = 0;
            lastPlayerHit = null;
        }
        
        //Switcher
        if (Input.GetButtonDown(inputSwitcher))
        {
            magnet.switchMagnetismus();
        }
        // magnetActive follows the charger axis every frame: true above 0.05 and false otherwise.
        magnet.magnetActive = Input.GetAxisRaw(inputCharger) > 0.05;
        // Player 0 and third-party pads read discharge as a button, while other Xbox pads read it
        // as an axis above 0.09; either way discharge is called every frame it is held.
        if (playerID == 0 || controller == ControllerType.thirdparty)
        {
            if (Input.GetButton(inputDischarge))
            {
                magnet.discharge();
            }
           
        }
        else
        {
            if (Input.GetAxis(inputDischarge) > 0.09f)
            {
                magnet.discharge();
            }
        }

        //Turning
        var lookDirection = Quaternion.identity;
        var shouldTurn = false;
        if(playerID == 0)
        {
            // Uses the screen vector from the player to the mouse; Atan2(x, y) puts screen-up at
            // 0, so a mouse straight to the right gives yaw 90.
            var target = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
            var angle = Mathf.Atan2(target.x, target.y) * Mathf.Rad2Deg;
            lookDirection = Quaternion.Euler(0,  angle, 0);
            shouldTurn = true;

        }
        else
        {
            var valueHori = Input.GetAxisRaw(inputDHori);
            var valueVert = -Input.GetAxisRaw(inputDVert);
            var angle = Mathf.Atan2(valueHori, valueVert) * Mathf.Rad2Deg;
            // Sticks inside a 0.1 radius keep the current facing instead of snapping to angle 0.
            if (new Vector2(valueHori, valueVert).magnitude > 0.1f)
            {
                lookDirection = Quaternion.Euler(0, angle, 0);
                shouldTurn = true;
            }
        }
        if (shouldTurn)
        {
            rigid.rotation = Quaternion.RotateTowards(rigid.rotation, lookDirection, 720f * Time.deltaTime);
        } else if (rigid.velocity.magnitude > 0.1)
        {
            // Without aim input the body turns toward its velocity at 360 degrees per second,
            // keeping only yaw so it stays upright.
            var correctTurn = Quaternion.RotateTowards(rigid.rotation, Quaternion.LookRotation(rigid.velocity), 360f * Time.deltaTime);
            var turnVector = correctTurn.eulerAngles;
            turnVector.x = 0;
            turnVector.z = 0;
            rigid.rotation = Quaternion.Euler(turnVector);
        }
        else
        {
            // When there is no aim input and almost no velocity, angular velocity is zeroed to
            // stop leftover spin.
            rigid.angularVelocity = Vector3.zero;
        }
        
        if (stunDuration > 0)
        {
            stunDuration -= Time.deltaTime;
        }

        // Restores the Start values once, on the frame the timer crosses zero.
        if (speedBuffTime > 0)
        {
            speedBuffTime -= Time.deltaTime;
            if (speedBuffTime <= 0)
            {
                speed = originalSpeed;
                maxSpeed = originalMaxSpeed;
            }
        }

    }
     void FixedUpdate ()
    {
        float inputX = 0f;
        float inputZ = 0f;
        // While stunned both inputs stay zero, so only the braking term below acts.
        if (stunDuration <= 0)
        {
            if (playerID == 0)
            {
                inputX = Input.GetAxis(inputHori);
                inputZ = -Input.GetAxis(inputVert);
            }
            else
            {
                inputX = Input.GetAxis(inputHori);
                inputZ = -Input.GetAxis(inputVert);
                // Each axis counts as zero while its magnitude is under 0.7, so a diagonal needs
                // both axes pushed past 0.7.
                if (inputX > -0.7f && inputX < 0.7f)
                {
                    inputX = 0f;
                }

                if (inputZ > -0.7f && inputZ < 0.7f)
                {
                    inputZ = 0f;
                }
            }
        }

        //Basic movement
        Vector3 targetVelocity = new Vector3( inputX, 0, inputZ);
        // Normalizing makes any nonzero input full speed: (0.8, 0) and (1, 1) both end with
        // magnitude speed.
        targetVelocity = targetVelocity.normalized;
        targetVelocity *= speed;
        
        
        Vector3 velocity = rigid.velocity;
        // Below brakingSpeed the braking term cancels velocity outright; above it the term is
        // capped, so at velocity 8 and brakingSpeed 5 it removes 5.
        Vector3 brakingForce = - velocity;
        
        //If we're too fast, we should be slowing down
        if(velocity.magnitude > brakingSpeed)
        {
            brakingForce = -(velocity.normalized * brakingSpeed);
        }

        // Above maxSpeed, input within 90 degrees of the current motion is dropped so it cannot
        // add speed, while turning back still applies.
        if (rigid.velocity.magnitude > maxSpeed)
        {
            var angle = Vector3.Angle(targetVelocity, rigid.velocity);
            if (angle < 90)
            {
                targetVelocity = Vector3.zero;
            }
        }

        // From rest with speed 5, the first step adds 5 and the next adds 5 - 5 = 0, so velocity
        // settles at the target.
        Vector3 force = targetVelocity + brakingForce;
        force.y = 0;
        
        // Players in the air get no steering force.
        if (onGround())
        {
            rigid.AddForce(force, ForceMode.VelocityChange);
        }
       
        // Pushes the magnet body along the player's up axis every step, with or without ground
        // contact.
        magnetRigidbody.AddForce(transform.up * 150f, ForceMode.Acceleration);
    }
}
