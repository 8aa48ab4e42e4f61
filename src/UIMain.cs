/*
 * Runs the lobby. Space for ID 0, or button 7 or 9 on joysticks 1 to 4, joins or leaves; a joining
 * ID takes the first free UIPlayerSelect slot and is keyed in playersDict. checkIfLoadLevel loads
 * Level1 once at least two joined players are all ready. Before the load, each player's
 * preferences are saved into GamePreference.teams, grouped by cap color.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMain : MonoBehaviour
{
    public GameObject startingScreen;
    public UIPlayerSelect[] players = new UIPlayerSelect[4];

    public Dictionary<int, UIPlayerSelect> playersDict = new Dictionary<int, UIPlayerSelect>();

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Returns the first slot whose isOpen is false, or null when all are open; openMenu sets
    /// isOpen at once, so a slot is claimed on the same frame.
    /// </summary>
    private UIPlayerSelect getNextFreeSpot()
    {
        for(int i = 0; i < players.Length;i++)
        {
            if (!players[i].isOpen)
            {
               return players[i];
            }
        }
        return null;
    }

    public void checkIfLoadLevel()
    {
        // Fewer than two joined players never starts a level.
        if (playersDict.Count < 2)
        {
            return;
        }
        bool loadSzene = true;
        foreach (var player in playersDict.Values)
        {
            if (!player.isReady)
            {
                loadSzene = false;
            }
        }

        if (loadSzene)
        {
           
           StartCoroutine(loadScene("Level1"));
        }
    }
    
    
    /// <summary>
    /// Uses exact Color equality, so teams merge only on identical cap colors.
    /// </summary>
    TeamPreference isColorInTeams(Color c, List<TeamPreference> list)
    {
        foreach (var o in list)
        {
            if (o.TeamColor.Equals(c))
            {
                return o;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Caps red, blue, red give two teams: red with two members and blue with one.
    /// </summary>
    private void saveSettings()
    {
        List<TeamPreference> teams = new List<TeamPreference>();
        foreach (var key in playersDict.Keys)
        {
            
            var contained = isColorInTeams(playersDict[key].savePref.capColor,teams);
            if (contained == null)
            {
                var list = new List<PlayerPreference>();
                list.Add(playersDict[key].savePref);
                contained = new TeamPreference(list, playersDict[key].savePref.capColor);
                teams.Add(contained);
            }
            else
            {
                contained.member.Add(playersDict[key].savePref);
            }
        }
        GamePreference.teams = teams;
    }

    /// <summary>
    /// The settings are saved before the async load starts, so GamePreference.teams is already
    /// filled when the new scene runs.
    /// </summary>
    private IEnumerator loadScene(String name)
    {
        startingScreen.gameObject.SetActive(true);
        saveSettings();
        SceneManager.LoadSceneAsync(name);
        
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        //https://docs.unity3d.com/Manual/ConventionalGameInput.html
        
        if (Input.GetKeyDown("space"))
        {
            // ID 0 toggles: the first press joins and the next press leaves.
            if (!playersDict.ContainsKey(0))
            {
                var spot = getNextFreeSpot();
                if (spot == null)
                {
                    Debug.Log("No more free Spot available");
                }
                else
                {
                    spot.openMenu(true);
                    // For ID 0 the controller field keeps whatever value it had.
                    spot.playerId = 0;

                    playersDict.Add(0, spot);
                }
            }
            else
            {
                playersDict[0].openMenu(false);
                playersDict.Remove(0);
            }
        }

        for (int i = 1; i <= 4; i++)
        {
            // Button 7 joins as an Xbox pad and button 9 as a third-party pad; either press also
            // makes a joined ID leave.
            bool xboxController = Input.GetKeyDown("joystick "+i+" button 7");
            bool thirdpartieController = Input.GetKeyDown("joystick "+i+" button 9");
            if (xboxController || thirdpartieController)
            {
                if (!playersDict.ContainsKey(i))
                {
                    var spot = getNextFreeSpot();
                    if (spot == null)
                    {
                        Debug.Log("No more free Spot available");
                    }
                    else
                    {
                        spot.openMenu(true);
                        playersDict.Add(i, spot);
                        if (xboxController)
                        {
                            // controller is set before playerId because the setter reads it to
                            // choose RVertical or RVerticalAlt.
                            spot.controller = UIPlayerSelect.ControllerType.xbox;
                        }
                        else
                        {
                            spot.controller = UIPlayerSelect.ControllerType.thirdparty;

                        }
                        spot.playerId = i;
                    }
                }
                else
                {
                    // Closing frees the slot for getNextFreeSpot, and removing the ID lets it join
                    // again.
                    playersDict[i].openMenu(false);
                    playersDict.Remove(i);
                   
                }
            }
        }
    }
}
