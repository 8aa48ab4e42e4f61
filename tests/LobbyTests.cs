/*
 * Drives the main menu lobby with keys and pad buttons: joining and leaving slots, picking colours
 * with a pad, and starting the level once every joined player is ready, which rebuilds
 * GamePreference.teams.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    UIMain main;

    /// <summary>
    /// Each test starts from a fresh main menu and keeps its UIMain to reach the slots.
    /// </summary>
    void load()
    {
        Game.Load("Scenes/MainMenu");
        main = Object.FindObjectOfType<UIMain>();
    }

    [Fact]
    public void TheMenuPlaysItsThemeAndShowsTheLogoForThreeSeconds()
    {
        Assert.Contains("sound: titleTheme", Game.Output(load));
        var logo = Game.Find("Logo");
        // The logo still exists at 2.9 seconds and is destroyed by 3.1.
        Engine.Run(2.9f);
        Assert.True(logo != null);
        Engine.Run(0.2f);
        Assert.True(logo == null);
    }

    [Fact]
    public void PlayersJoinAndLeaveTheFreeSlots()
    {
        load();
        Game.Press("space");
        var keyboard = main.players[0];
        Assert.True(keyboard.isOpen);
        // A joining slot's panel slides up from below y 0 and reaches 0 within 0.2 seconds.
        Assert.True(keyboard.open.transform.position.y < 0);
        Engine.Run(0.2f);
        Assert.Equal(0, keyboard.open.transform.position.y);

        // Button 9 on pad 2 joins the next free slot as a thirdparty controller with player id 2.
        Game.Press("joystick 2 button 9");
        var pad = main.players[1];
        Assert.Equal(2, pad.playerId);
        Assert.Equal(UIPlayerSelect.ControllerType.thirdparty, pad.controller);
        Game.Tilt("j2RVerticalAlt");
        Assert.Equal(pad.yourColor.transform.GetChild(0).position, pad.cursor.transform.position);

        // Space again takes the keyboard out; its panel closes and is made inactive.
        Game.Press("space");
        Engine.Run(0.2f);
        Assert.False(keyboard.isOpen);
        Assert.False(keyboard.open.activeSelf);

        Game.Press("joystick 1 button 7");
        Game.Press("joystick 3 button 7");
        Game.Press("space");
        // The keyboard, joining last, gets the first slot back, which playersDict holds under key
        // 1; with four players in, the next pad is refused and a message is printed.
        Assert.Equal(main.players[0], main.playersDict[1]);
        Assert.Contains("No more free Spot available", Game.Output(() => Game.Press("joystick 4 button 7")));
    }

    [Fact]
    public void APadChoosesCapAndClothColours()
    {
        load();
        Game.Press("joystick 1 button 7");
        var slot = main.players[0];
        var worker = slot.worker.GetComponent<Renderer>();
        Game.Tilt("j1Horizontal");
        Game.Press("joystick 1 button 0");
        // After a tilt on j1Horizontal, button 0 sets the cap to blue on both the worker and the
        // saved preference; a tilt on j1Vertical followed by button 0 does the same for a black
        // cloth.
        Assert.Equal(Color.blue, worker.materials[2].color);
        Assert.Equal(Color.blue, slot.savePref.capColor);
        Game.Tilt("j1Vertical");
        Game.Press("joystick 1 button 0");
        Assert.Equal(Color.black, worker.materials[0].color);
        Assert.Equal(Color.black, slot.savePref.clothColor);
    }

    [Fact]
    public void AllReadyStartsTheLevelInTeamsByCap()
    {
        load();
        Game.Press("space");
        main.players[0].ready.GetComponent<Toggle>().isOn = true;
        // Marking ready turns the worker 40 degrees, and it turns back within a second; one ready
        // player alone does not start the level.
        Assert.Equal(40, Quaternion.Angle(Quaternion.identity, main.players[0].worker.transform.rotation), 2);
        Engine.Run(1);
        Assert.Equal(Quaternion.identity, main.players[0].worker.transform.rotation);
        Assert.Equal("Scenes/MainMenu", Engine.sceneName);

        Game.Press("joystick 1 button 7");
        main.players[1].ready.GetComponent<Toggle>().isOn = true;
        // The starting screen shows at once, but the scene only changes on the next frame, because
        // a scene load waits for the end of the frame.
        Assert.True(main.startingScreen.activeSelf);
        Engine.Step();
        Assert.Equal("Level1", Engine.sceneName);
        Assert.Equal(new[] { Color.red, Color.blue }, GamePreference.teams.Select(t => t.TeamColor));
        // Players 0 and 1 each end up alone in a team, red first and blue second.
        Assert.Equal(new[] { 0, 1 }, GamePreference.teams.Select(t => t.member.Single().playerId));
    }
}
