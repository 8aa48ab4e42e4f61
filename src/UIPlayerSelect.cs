/*
 * Runs one lobby slot. openMenu slides the panel in or out with a coroutine. While the panel is
 * open, a joystick player moves a cursor over nine positions (four team toggles, four color
 * toggles and a ready toggle) and presses button 0 to flip the toggle under the cursor. Toggle
 * listeners write the chosen toggle's normal color into the worker model and savePref, which
 * UIMain collects. The playerId setter builds axis names and copies the ID and controller into
 * savePref.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerSelect : MonoBehaviour
{
    public bool isOpen;
    public bool isReady;
    
    public GameObject open;
    public ToggleGroup team;
    public ToggleGroup yourColor;
    public GameObject cursor;
    public GameObject worker;
    public GameObject ready;
    public enum ControllerType
    {
        xbox,
        thirdparty
    }
    private int _playerId;
    public ControllerType controller;
    /// <summary>
    /// Seconds between repeated cursor steps while a stick stays past the threshold.
    /// </summary>
    public const float maxButtonCooldown = 1f;
    private Coroutine coroutine;
    private int cursorPosition;
    private string inputHori;
    private string inputVert;
    private string inputDHori;
    private string inputDVert;
    private float buttonCooldown;
    public PlayerPreference savePref = new PlayerPreference();

    public int playerId
    {
        get { return _playerId;}
        set
        {
            inputHori = "j"+value+ "Horizontal";
            inputVert = "j"+value+ "Vertical";
            inputDHori = "j"+value+ "RHorizontal";
            if (controller == ControllerType.xbox)
            {
                inputDVert = "j"+value+ "RVertical";
                
            }
            else
            {
                inputDVert = "j"+value+ "RVerticalAlt";
                
            }
            _playerId = value;
            savePref.playerId = value;
            // The cast relies on both ControllerType enums listing xbox and thirdparty in the same
            // order.
            savePref.controller = (Player.ControllerType)controller;
        }

    }


    /// <summary>
    /// Only true plays the spin; false just clears the flag.
    /// </summary>
    public void setReady(bool value)
    {

        isReady = value;
        if (value)
        {
            
            StartCoroutine(rotateWorker());    
        }
        
    }

    IEnumerator rotateWorker()
    {
        var oldRotation = worker.transform.rotation;
        float cooldown = 0.4f;
        // Spins 40 degrees about z each frame for at least 0.4 seconds and until within 30 degrees
        // of the start, then snaps back exactly.
        while (Quaternion.Angle(oldRotation, worker.transform.rotation) > 30 || cooldown > 0)
        {
            cooldown -= Time.deltaTime;
            worker.transform.Rotate(0,0, 40);
            yield return null;
        }
        worker.transform.rotation = oldRotation;
        
        yield return null;

    }

    // Start is called before the first frame update
    void Start()
    {
        // Builds axis names and savePref defaults for ID 0 until UIMain assigns a real ID.
        playerId = 0;
        setTogglesListener();
        // Must follow setTogglesListener so the replayed toggle events reach the listeners.
        autoActivateToggle();


    }

    public void swapMenu()
    {
        openMenu(!isOpen);
    }

    /// <summary>
    /// isOpen is set before the early return, so a call during a running slide changes only the
    /// flag.
    /// </summary>
    public void openMenu(bool value)
    {
        this.isOpen = value;
        if (coroutine != null)
        {
            return;
        }
        if (value)
        {
            coroutine = StartCoroutine(openIt());
        }        
        else
        {
            coroutine = StartCoroutine(closeIt());

        }

    }

    // Update is called once per frame
    void Update()
    {
        if (isOpen)
        {
            // ID 0 gets no joystick navigation here, and its cursor is hidden.
            if (playerId != 0)
            {
            //Move Stuff
            float horizontal = Input.GetAxis(inputHori);
            float vertical = Input.GetAxis(inputVert);
            float dpadHori = Input.GetAxis(inputDHori);
            float dpadVert = Input.GetAxis(inputDVert);
            // A step fires only when the cooldown has run out and the player is not ready;
            // horizontal input moves one place and vertical input moves four, between the rows.
            if (buttonCooldown <= 0f && !isReady)
            {
                if (horizontal > 0.95f || dpadHori > 0.95f)
                {
                    moveCursor(1);
                    buttonCooldown = maxButtonCooldown;

                }
                else if (horizontal < -0.95f || dpadHori < -0.95f)
                {
                    moveCursor(-1);
                    buttonCooldown = maxButtonCooldown;

                }

                if (vertical > 0.95f || dpadVert > 0.95f)
                {
                    moveCursor(4);
                    buttonCooldown = maxButtonCooldown;
                }
                else if (vertical < -0.95f || dpadVert < -0.95f)
                {
                    moveCursor(-4);
                    buttonCooldown = maxButtonCooldown;
                }
            }
            else
            {
                // Letting every axis drop below 0.9 clears the cooldown: repeated taps step at
                // once, while a held stick steps about once per second.
                buttonCooldown -= Time.deltaTime;
                if (Mathf.Abs(horizontal) < 0.9f && Mathf.Abs(dpadHori) < 0.9f && Mathf.Abs(vertical) < 0.9f && Mathf.Abs(dpadVert) < 0.9f)
                {
                    buttonCooldown = 0;
                }
            }
            

            // moveCursor keeps the position within 0 to 8, so a toggle is always found here.
            if (Input.GetKeyDown("joystick "+playerId+" button 0"))                                  
            {
                var t = getToggleOnCursor();
                t.isOn = !t.isOn;
            }
            }
            else
            {
                cursor.SetActive(false);
            }
        }
    }

    IEnumerator openIt()
    {
        open.gameObject.SetActive(true);
        Vector3 targetPosition = open.transform.position;
        // The panel starts 0.5 below rest and rises 0.1 per frame; the loop stops within 0.1, and
        // the assignment after it snaps the panel into place.
        open.transform.position = new Vector3(open.transform.position.x, open.transform.position.y - 0.5f, open.transform.position.z);
        var speed = 0.1f;
        while (Vector3.Distance(targetPosition, open.transform.position) > 0.1f)
        {
        
            open.transform.position = Vector3.MoveTowards(open.transform.position, targetPosition, speed);

            yield return null;
        }

        open.transform.position = targetPosition;
        // Clearing coroutine lets openMenu start the next slide.
        coroutine = null;
        yield return null;
    }
    IEnumerator closeIt()
    {
        // Shows the cursor again and unticks the ready toggle if isReady is set.
        cursor.SetActive(true);
        if (isReady)
        {
            ready.GetComponent<Toggle>().isOn = false;
        }
        Vector3 oldPosition = open.transform.position;
        Vector3 targetPosition = new Vector3(open.transform.position.x, open.transform.position.y - 0.5f, open.transform.position.z);
        var speed = 0.1f;
        while (Vector3.Distance(targetPosition, open.transform.position) > 0.1f)
        {
        
            open.transform.position = Vector3.MoveTowards(open.transform.position, targetPosition, speed);

            yield return null;
        }
        open.gameObject.SetActive(false);
        // The panel is restored to its resting position so the next openIt starts from there.
        open.transform.position = oldPosition;
        coroutine = null;
        yield return null;
    }

    /// <summary>
    /// Positions 0 to 3 map to team children, 4 to 7 to color children and 8 to ready; for example,
    /// 6 is the third color toggle. Any other value returns null.
    /// </summary>
    Toggle getToggleOnCursor()
    {
        if (cursorPosition >= 0 && cursorPosition < 4)
        {
            return team.transform.GetChild(cursorPosition).GetComponent<Toggle>();
        }
        else if (cursorPosition >= 4 && cursorPosition < 8)
        {
            return yourColor.transform.GetChild(cursorPosition - 4).GetComponent<Toggle>();

        }

        else if (cursorPosition == 8)
        {
            return ready.GetComponent<Toggle>();
        }

        return null;
    }

    void moveCursor(int step)
    {
        // Clamped, not wrapped: +4 from 7 gives 8 (ready), and +1 from 8 stays at 8.
        cursorPosition += step;
        if (cursorPosition < 0)
        {
            cursorPosition = 0;
        }
        else if (cursorPosition > 8)
        {
            cursorPosition = 8;
        }
        displayCursor();
    }

    private void displayCursor()
    {
        var toggle = getToggleOnCursor();
        cursor.transform.position = toggle.transform.position;
        // The cursor frame is 1.5 times the toggle's rect size.
        cursor.GetComponent<RectTransform>().sizeDelta = new Vector2(toggle.GetComponent<RectTransform>().rect.width * 1.5f, toggle.GetComponent<RectTransform>().rect.height * 1.5f);
    }

    /// <summary>
    /// Only the toggle turning on applies its color; off events are ignored.
    /// </summary>
    public void setCapColor(bool value, Color c)
    {
        if (value)
        {
            worker.GetComponent<Renderer>().materials[2].color = c;
            savePref.capColor = c;
        }

    }
    
    public void setClothColor(bool value,Color c)
    {
        if (value)
        {
            worker.GetComponent<Renderer>().materials[0].color = c;
            savePref.clothColor = c;

        }
    }

    public void setTogglesListener()
    {
        foreach (var t in team.GetComponentsInChildren<Toggle>())
        {
            // Each lambda captures that iteration's toggle and applies its normal color.
            t.onValueChanged.AddListener((bool value) =>
            {
                setCapColor(value, t.colors.normalColor);
            
            });
        }

        
        foreach (var t in yourColor.GetComponentsInChildren<Toggle>())
        {
            t.onValueChanged.AddListener((bool value) =>
            {
                setClothColor(value, t.colors.normalColor);
            });
        }
    }

    void autoActivateToggle()
    {
        foreach (var t in team.GetComponentsInChildren<Toggle>())
        {
            if (t.isOn)
            {
                // Flipping off and then on fires onValueChanged(true), copying the preselected
                // colors into the model and savePref.
                t.isOn = false;
                t.isOn = true;
            }
        }

        
        foreach (var t in yourColor.GetComponentsInChildren<Toggle>())
        {
            if (t.isOn)
            {
                t.isOn = false;
                t.isOn = true;
            }
        }
    }

}
