/*
 * Spawns one player object per team member when the scene starts, using the team setup in the
 * static GamePreference.teams list, which must hold a list before Start runs. PlayerPreference
 * carries each player's colours, id, controller type and kill and death counts, and TeamPreference
 * groups these per team. Each spawned Player gets a reference to its PlayerPreference, so changes
 * made through pref show up wherever ScoreManager reads the same objects from
 * GamePreference.teams.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GamePreference{
    public static List<TeamPreference> teams;
}

public class PlayerPreference{
    public Color capColor;
    public Color clothColor;
    public int playerId;
    public Player.ControllerType controller;
    public int kills;
    public int deaths;

    public PlayerPreference(){
        kills=0;
        deaths=0;
    }
}

public class TeamPreference{
    public List<PlayerPreference> member;
    public Color TeamColor;

    public TeamPreference(List<PlayerPreference> member, Color color){
        this.member=member;
        this.TeamColor= color;
    }

    public TeamPreference(List<PlayerPreference> member){
        this.member=member;
    }
}

public class PlayersManager : MonoBehaviour
{
    public GameObject playerPrefab;
    public TeamPreference[] teams;
    public Transform[] spawnPosition = new Transform[4];
    // Start is called before the first frame update
    void Start()
    {
        teams=GamePreference.teams.ToArray();

        // spawnCounter runs across all teams, so slots are handed out in team order: teams of 2
        // and 1 members take slots 0, 1 and 2. The total member count must stay within
        // spawnPosition's length, four by default.
        int spawnCounter=0;
        foreach(TeamPreference t in teams){
            foreach(PlayerPreference p in t.member){
                GameObject newGuy=Instantiate(playerPrefab);
                newGuy.transform.position=spawnPosition[spawnCounter].transform.position;
                Player pScript=newGuy.GetComponent<Player>();
                pScript.playerID=p.playerId;
                pScript.pref=p;
                pScript.originalSpawnID=spawnCounter;
                pScript.controller=p.controller;
                pScript.setCapColor(p.capColor);
                pScript.setClothColor(p.clothColor);
                spawnCounter++;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void swap(TeamPreference t1, TeamPreference t2){
        
    }
}
