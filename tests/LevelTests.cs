/*
 * Checks the level scene built from GamePreference.teams: player spawn order, controllers and
 * lobby colours, one score panel per team, the rollers' timing, and that only one sound manager is
 * kept. Each test sets the static teams before loading. A second load in the same test rebuilds
 * the scene from the teams set last.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void PlayersSpawnTeamByTeamWithTheirLobbyChoices()
    {
        var red = new PlayerPreference { playerId = 0, capColor = Color.red, clothColor = Color.white };
        var pad = new PlayerPreference { playerId = 2, capColor = Color.red, clothColor = Color.black, controller = Player.ControllerType.thirdparty };
        var blue = new PlayerPreference { playerId = 1, capColor = Color.blue, clothColor = Color.white };
        // Players come out team by team in list order, so the pad in the first team gets spawn id
        // 1 and the second team's blue player gets 2, while their ids keep the lobby values 0, 2
        // and 1.
        GamePreference.teams = new() { new TeamPreference(new() { red, pad }, Color.red), new TeamPreference(new() { blue }, Color.blue) };
        Game.Load("Level1");
        var players = Object.FindObjectsOfType<Player>();
        Assert.Equal(new[] { 0, 2, 1 }, players.Select(p => p.playerID));
        Assert.Equal(new[] { red, pad, blue }, players.Select(p => p.pref));
        Assert.Equal(new[] { 0, 1, 2 }, players.Select(p => p.originalSpawnID));
        // Only the pad's preference names a controller; the other two come out as xbox.
        Assert.Equal(new[] { Player.ControllerType.xbox, Player.ControllerType.thirdparty, Player.ControllerType.xbox }, players.Select(p => p.controller));
        // Spawn ids count from 0 and spawn objects from 1, so the third player, with id 2, stands
        // on Spawn3.
        Assert.Equal(Game.Find("Spawn3").transform.position, players[2].transform.position);
        // Worker material 2 carries the cap colour and material 0 the cloth colour.
        var worker = players[1].worker.GetComponent<Renderer>();
        Assert.Equal(Color.red, worker.materials[2].color);
        Assert.Equal(Color.black, worker.materials[0].color);
    }

    [Fact]
    public void ScorePanelsShowEachTeam()
    {
        var solo = new PlayerPreference { playerId = 0, capColor = Color.red, clothColor = Color.white, kills = 3, deaths = 2 };
        var first = new PlayerPreference { playerId = 1, capColor = Color.blue, clothColor = Color.black };
        var second = new PlayerPreference { playerId = 2, capColor = Color.blue, clothColor = Color.white };
        GamePreference.teams = new() { new TeamPreference(new() { solo }), new TeamPreference(new() { first, second }) };
        Game.Load("Level1");
        var one = Game.Find("Panel1").transform;
        Assert.Equal("Kills: 3", one.Find("Kills").GetComponent<Text>().text);
        Assert.Equal("Deaths: 2", one.Find("Deaths").GetComponent<Text>().text);
        // With 3 kills and 2 deaths the solo team's panel reads 120, while the second team reads
        // 0.
        Assert.Equal("Score: 120", one.Find("Score").GetComponent<Text>().text);
        // A one-member panel holds its Walker directly; a panel for two puts one under p1 and one
        // under p2.
        Assert.Equal(Color.red, one.Find("Walker/worker-v1.3").GetComponent<Renderer>().materials[2].color);
        var two = Game.Find("Panel2").transform;
        Assert.Equal(Color.black, two.Find("p1/Walker/worker-v1.3").GetComponent<Renderer>().materials[0].color);
        Assert.Equal(Color.white, two.Find("p2/Walker/worker-v1.3").GetComponent<Renderer>().materials[0].color);
        Assert.Equal("Score: 0", two.Find("Score").GetComponent<Text>().text);
        // Rebuilding the panels replaces the old ones, so after a frame there are still just two.
        Object.FindObjectOfType<ScoreManager>().updateTeams();
        Engine.Step();
        Assert.Equal(2, Engine.active.Count(g => g.name.StartsWith("Panel")));

        var third = new PlayerPreference { playerId = 3, capColor = Color.green, clothColor = Color.black };
        GamePreference.teams = new() { new TeamPreference(new() { solo }), new TeamPreference(new() { first }), new TeamPreference(new() { second, third }) };
        Game.Load("Level1");
        two = Game.Find("Panel2").transform;
        // With three teams the second panel sits at world x 0, and its p2 slot shows the new
        // player's green cap.
        Assert.Equal(0, two.position.x);
        Assert.Equal(Color.green, two.Find("p2/Walker/worker-v1.3").GetComponent<Renderer>().materials[2].color);
        Assert.Equal("Score: 0", two.Find("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void RollersWaitThenRollTowardTheMiddle()
    {
        Game.Level(new[] { 1 });
        var left = Game.Find("RollerLeft").transform;
        var right = Game.Find("RollerRight").transform;
        Assert.Equal(180, left.eulerAngles.y, 2);
        Assert.Equal(0, right.eulerAngles.y, 2);
        // At 1.9 seconds the left roller still waits at x -8; six seconds later both have moved
        // inward.
        Engine.Run(1.9f);
        Assert.Equal(-8, left.position.x);
        Engine.Run(6);
        Assert.True(left.position.x > -8);
        Assert.True(right.position.x < 8);
    }

    [Fact]
    public void OneSoundManagerAndAMagnetStoppedInItsStartNeverLoops()
    {
        Game.Level(new[] { 1 });
        // A second SoundManager added at run time is destroyed within one frame and then compares
        // equal to null.
        var second = new GameObject().AddComponent<SoundManager>();
        second.gameObject.AddComponent<AudioSource>();
        Engine.Step();
        Assert.True(second == null);
        var output = Game.Output(() =>
        {
            // One frame of charge starts the magnet sound, and during the next second the loop
            // sound never plays.
            Game.Tilt("j1Charger");
            Engine.Run(1);
        });
        Assert.Contains("sound: magnetBegin", output);
        Assert.DoesNotContain("magnetLoop", output);
    }
}
