using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void PlayersSpawnTeamByTeamWithTheirLobbyChoices()
    {
        var red = new PlayerPreference { playerId = 0, capColor = Color.red, clothColor = Color.white };
        var pad = new PlayerPreference { playerId = 2, capColor = Color.red, clothColor = Color.black, controller = Player.ControllerType.thirdparty };
        var blue = new PlayerPreference { playerId = 1, capColor = Color.blue, clothColor = Color.white };
        GamePreference.teams = new() { new TeamPreference(new() { red, pad }, Color.red), new TeamPreference(new() { blue }, Color.blue) };
        Game.Load("Level1");
        var players = Object.FindObjectsOfType<Player>();
        Assert.Equal(new[] { 0, 2, 1 }, players.Select(p => p.playerID));
        Assert.Equal(new[] { red, pad, blue }, players.Select(p => p.pref));
        Assert.Equal(new[] { 0, 1, 2 }, players.Select(p => p.originalSpawnID));
        Assert.Equal(new[] { Player.ControllerType.xbox, Player.ControllerType.thirdparty, Player.ControllerType.xbox }, players.Select(p => p.controller));
        Assert.Equal(Game.Find("Spawn3").transform.position, players[2].transform.position);
        var worker = players[1].worker.GetComponent<Renderer>();
        Assert.Equal(Color.red, worker.materials[2].color);
        Assert.Equal(Color.black, worker.materials[0].color);
    }
}
