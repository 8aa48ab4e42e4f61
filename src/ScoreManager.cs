/*
 * Builds score panels for one to four teams from GamePreference.teams and fills in each member's
 * kills and deaths plus a combined team score. updateTeams picks a one- or two-member panel prefab
 * per team, places it by team count and tints the character model with each player's cloth and cap
 * colours; updateScore then writes the numbers into the panel's Text children. teams and teamsUI
 * share indices, so updateScore relies on updateTeams having run first. Panels keep no copy of the
 * counts, so each updateScore call reads the current PlayerPreference values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// The one-member prefab needs children Walker/worker-v1.3, Kills, Deaths and Score; the
    /// two-member prefab needs the same under p1 and p2, plus one shared Score.
    /// </summary>
    public GameObject prefabMember1;
    public GameObject prefabMember2;
    public GameObject prefabMember3;
    public GameObject prefabMember4;
    /// <summary>
    /// Anchor points for team 0's panel; team 1 uses the same point with x negated, and the third
    /// and fourth team slots reuse these y values.
    /// </summary>
    public Vector2 oneMemberPosition;
    public Vector2 twoMemberPosition;
    public TeamPreference[] teams;
    /// <summary>
    /// One panel per team at the same index as teams; an entry can stay null when that team's
    /// member count is neither 1 nor 2.
    /// </summary>
    GameObject[] teamsUI;
    // Start is called before the first frame update
    void Start()
    {
        updateTeams();
    }

    /// <summary>
    /// Rebuilds every team panel from GamePreference.teams. Earlier panels are destroyed first, so
    /// calling this again does not stack duplicates.
    /// </summary>
    public void updateTeams(){
        // An empty list changes nothing, so panels built earlier stay on screen with their old
        // numbers.
        if(GamePreference.teams.Count!=0){
            teams=GamePreference.teams.ToArray();

            if(teamsUI!=null){
                foreach(GameObject myGo in teamsUI){
                    Destroy(myGo);
                }
            }
            // Sized to the team count so panel i always belongs to teams[i].
            teamsUI = new GameObject[teams.Length];

            // team anzahl 1
            if(teams.Length == 1){
                if(teams[0].member.Count == 1){
                    teamsUI[0] = Instantiate(prefabMember1, transform);
                    teamsUI[0].transform.position = oneMemberPosition;
                    // The prefab must contain this path, or Find's null result makes .gameObject
                    // throw.
                    GameObject characterUI = teamsUI[0].transform.Find("Walker/worker-v1.3").gameObject;
                    characterUI.GetComponent<Renderer>().materials[0].color = teams[0].member[0].clothColor;
                    // Material slot 0 takes the cloth colour and slot 2 the cap colour, so the
                    // model's renderer needs at least three materials.
                    characterUI.GetComponent<Renderer>().materials[2].color = teams[0].member[0].capColor;
                }
                if(teams[0].member.Count == 2){
                    teamsUI[0] = Instantiate(prefabMember2, transform);
                    teamsUI[0].transform.position = twoMemberPosition;
                    GameObject character1UI = teamsUI[0].transform.Find("p1/Walker/worker-v1.3").gameObject;
                    character1UI.GetComponent<Renderer>().materials[0].color = teams[0].member[0].clothColor;
                    character1UI.GetComponent<Renderer>().materials[2].color = teams[0].member[0].capColor;
                    GameObject character2UI = teamsUI[0].transform.Find("p2/Walker/worker-v1.3").gameObject;
                    character2UI.GetComponent<Renderer>().materials[0].color = teams[0].member[1].clothColor;
                    character2UI.GetComponent<Renderer>().materials[2].color = teams[0].member[1].capColor;
                }
                // The later blocks all need two or more teams, so this is the only score update
                // for a single team.
                updateScore();
            }
            // team anzahl 3 oder 4
            if(teams.Length == 3){
                // With three teams the third panel is centred at x = 0, at the y of whichever
                // anchor matches its size.
                if(teams[2].member.Count == 1){
                    teamsUI[2] = Instantiate(prefabMember1, transform);
                    teamsUI[2].transform.position = new Vector2(0, oneMemberPosition.y);
                    GameObject characterUI = teamsUI[2].transform.Find("Walker/worker-v1.3").gameObject;
                    characterUI.GetComponent<Renderer>().materials[0].color = teams[2].member[0].clothColor;
                    characterUI.GetComponent<Renderer>().materials[2].color = teams[2].member[0].capColor;
                }
                if(teams[2].member.Count == 2){
                    teamsUI[2] = Instantiate(prefabMember2, transform);
                    teamsUI[2].transform.position = new Vector2(0, twoMemberPosition.y);
                    GameObject character1UI = teamsUI[2].transform.Find("p1/Walker/worker-v1.3").gameObject;
                    character1UI.GetComponent<Renderer>().materials[0].color = teams[2].member[0].clothColor;
                    character1UI.GetComponent<Renderer>().materials[2].color = teams[2].member[0].capColor;
                    GameObject character2UI = teamsUI[2].transform.Find("p2/Walker/worker-v1.3").gameObject;
                    character2UI.GetComponent<Renderer>().materials[0].color = teams[2].member[1].clothColor;
                    character2UI.GetComponent<Renderer>().materials[2].color = teams[2].member[1].capColor;
                }
            }else if(teams.Length == 4){
                // With four teams, teams 2 and 3 get one-member panels at a third of the anchor's
                // x on either side, showing only their first member; for oneMemberPosition.x = 300
                // they sit at x = -100 and x = 100.
                teamsUI[2] = Instantiate(prefabMember1, transform);
                teamsUI[2].transform.position = new Vector2(-(oneMemberPosition.x / 3), oneMemberPosition.y);
                GameObject characterUI1 = teamsUI[2].transform.Find("Walker/worker-v1.3").gameObject;
                characterUI1.GetComponent<Renderer>().materials[0].color = teams[2].member[0].clothColor;
                characterUI1.GetComponent<Renderer>().materials[2].color = teams[2].member[0].capColor;

                teamsUI[3] = Instantiate(prefabMember1, transform);
                teamsUI[3].transform.position = new Vector2((oneMemberPosition.x / 3), oneMemberPosition.y);
                GameObject characterUI2 = teamsUI[3].transform.Find("Walker/worker-v1.3").gameObject;
                characterUI2.GetComponent<Renderer>().materials[0].color = teams[3].member[0].clothColor;
                characterUI2.GetComponent<Renderer>().materials[2].color = teams[3].member[0].capColor;
            }
            // team anzahl 2 bis 4
            if(teams.Length >= 2){
                // Teams 0 and 1 are placed after the third and fourth, mirrored about x = 0; this
                // block also covers the two-team case.
                if(teams[0].member.Count == 1){
                    teamsUI[0] = Instantiate(prefabMember1, transform);
                    teamsUI[0].transform.position = oneMemberPosition;
                    GameObject characterUI = teamsUI[0].transform.Find("Walker/worker-v1.3").gameObject;
                    characterUI.GetComponent<Renderer>().materials[0].color = teams[0].member[0].clothColor;
                    characterUI.GetComponent<Renderer>().materials[2].color = teams[0].member[0].capColor;
                }
                if(teams[0].member.Count == 2){
                    teamsUI[0] = Instantiate(prefabMember2, transform);
                    teamsUI[0].transform.position = twoMemberPosition;
                    GameObject character1UI = teamsUI[0].transform.Find("p1/Walker/worker-v1.3").gameObject;
                    character1UI.GetComponent<Renderer>().materials[0].color = teams[0].member[0].clothColor;
                    character1UI.GetComponent<Renderer>().materials[2].color = teams[0].member[0].capColor;
                    GameObject character2UI = teamsUI[0].transform.Find("p2/Walker/worker-v1.3").gameObject;
                    character2UI.GetComponent<Renderer>().materials[0].color = teams[0].member[1].clothColor;
                    character2UI.GetComponent<Renderer>().materials[2].color = teams[0].member[1].capColor;
                }
                if(teams[1].member.Count == 1){
                    teamsUI[1] = Instantiate(prefabMember1, transform);
                    teamsUI[1].transform.position = new Vector2(-oneMemberPosition.x, oneMemberPosition.y);
                    GameObject characterUI = teamsUI[1].transform.Find("Walker/worker-v1.3").gameObject;
                    characterUI.GetComponent<Renderer>().materials[0].color = teams[1].member[0].clothColor;
                    characterUI.GetComponent<Renderer>().materials[2].color = teams[1].member[0].capColor;
                }
                if(teams[1].member.Count == 2){
                    teamsUI[1] = Instantiate(prefabMember2, transform);
                    teamsUI[1].transform.position = new Vector2(-twoMemberPosition.x, twoMemberPosition.y);
                    GameObject character1UI = teamsUI[1].transform.Find("p1/Walker/worker-v1.3").gameObject;
                    character1UI.GetComponent<Renderer>().materials[0].color = teams[1].member[0].clothColor;
                    character1UI.GetComponent<Renderer>().materials[2].color = teams[1].member[0].capColor;
                    GameObject character2UI = teamsUI[1].transform.Find("p2/Walker/worker-v1.3").gameObject;
                    character2UI.GetComponent<Renderer>().materials[0].color = teams[1].member[1].clothColor;
                    character2UI.GetComponent<Renderer>().materials[2].color = teams[1].member[1].capColor;
                }
                updateScore();
            }
        }
    }

    /// <summary>
    /// Fills panel i with teams[i]'s numbers and skips teams of other sizes. Call it again whenever
    /// counts change; no rebuild is needed because the PlayerPreference objects are read live.
    /// </summary>
    public void updateScore(){
        for(int i=0; i<teams.Length; i++){
            if(teams[i].member.Count == 1){
                displayOneMemberScore(teamsUI[i], teams[i].member[0]);
            }
            if(teams[i].member.Count == 2){
                displayTwoMemberScore(teamsUI[i], teams[i].member[0], teams[i].member[1]);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each kill is worth 50 and each death costs 15, so the result can go negative: 3 kills and 4
    /// deaths give 150 - 60 = 90, and 0 kills and 2 deaths give -30.
    /// </summary>
    int calculateScore(int kills, int deaths){
        return (kills*50-deaths*15);
    }

    void displayOneMemberScore(GameObject UI, PlayerPreference p){
        UI.transform.Find("Kills").GetComponent<Text>().text="Kills: " + p.kills;
        UI.transform.Find("Deaths").GetComponent<Text>().text="Deaths: " + p.deaths;
        UI.transform.Find("Score").GetComponent<Text>().text="Score: " + calculateScore(p.kills, p.deaths);
    }

    /// <summary>
    /// Kills and deaths are shown per member, but the score is computed on their sums: 2/1 and 1/3
    /// become 3 kills and 4 deaths, a score of 90.
    /// </summary>
    void displayTwoMemberScore(GameObject UI, PlayerPreference p1, PlayerPreference p2){
        UI.transform.Find("p1/Kills").GetComponent<Text>().text="Kills: " + p1.kills;
        UI.transform.Find("p1/Deaths").GetComponent<Text>().text="Deaths: " + p1.deaths;
        UI.transform.Find("p2/Kills").GetComponent<Text>().text="Kills: " + p2.kills;
        UI.transform.Find("p2/Deaths").GetComponent<Text>().text="Deaths: " + p2.deaths;
        UI.transform.Find("Score").GetComponent<Text>().text="Score: " + calculateScore(p1.kills+p2.kills, p1.deaths+p2.deaths);
    }
}
