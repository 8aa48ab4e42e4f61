/*
 * Checks movement and aiming from the axes, the stun and speed buff timers, input being ignored in
 * the air, and how a death updates the score displays.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void MovesAimsAndObeysStunAndSpeedBuff()
    {
        var players = Game.Level(new[] { 0 }, new[] { 1 });
        var keyboard = players[0].GetComponent<Rigidbody>();
        var pad = players[1].GetComponent<Rigidbody>();
        Input.SetAxis("j0Horizontal", 1);
        Input.SetAxis("j1Horizontal", 0.6f);
        Input.SetAxis("j1RHorizontal", 1);
        Engine.Run(0.5f);
        // Full keyboard input gives an x velocity of 5, while 0.6 on the pad's stick leaves the
        // pad player still; its right stick turns it to yaw 90.
        Assert.Equal(5, keyboard.velocity.x, 3);
        Assert.Equal(Vector3.zero, pad.velocity);
        Assert.Equal(90, pad.rotation.eulerAngles.y, 1);
        Input.SetAxis("j1RHorizontal", 0);

        players[0].stunDuration = 1;
        Engine.Step();
        Assert.Equal(Vector3.zero, keyboard.velocity);
        Engine.Run(1);
        Assert.Equal(5, keyboard.velocity.x, 3);

        // A buff of 2 for 1 second keeps x velocity at 10 or more through 0.9 seconds; it is back
        // to 5 by 1.1.
        players[0].applySpeedBuff(2, 1);
        Engine.Run(0.9f);
        Assert.True(keyboard.velocity.x >= 10);
        Engine.Run(0.2f);
        Assert.Equal(5, keyboard.velocity.x, 3);

        // Lifted to y 5, the player keeps moving at x 5 although the input flips to -1.
        keyboard.transform.position = new Vector3(0, 5, 0);
        Input.SetAxis("j0Horizontal", -1);
        Engine.Run(0.2f);
        Assert.Equal(5, keyboard.velocity.x, 3);
        Input.SetAxis("j0Horizontal", 0);
        Input.SetAxis("j1Horizontal", 0);
    }

    [Fact]
    public void DeathsScoreOnTheOtherDisplays()
    {
        var players = Game.Level(new[] { 0, 1 }, new[] { 2 });
        var own = Game.Find("ScoreB").GetComponent<Text>();
        var other = Game.Find("ScoreA").GetComponent<Text>();
        Assert.True(own.enabled);
        // Game.Level gives team t the cap colour (t, 0, 0), so the second team's own display is
        // (1, 0, 0).
        Assert.Equal(new Color(1, 0, 0), own.color);
        var hinge = players[2].GetComponentInChildren<HingeJoint>();
        hinge.connectedAnchor = Vector3.zero;
        // A death in team B adds 1 to team A's display and resets the hinge's connectedAnchor to
        // forward.
        players[2].die();
        Assert.Equal("1", other.text);
        Assert.Equal("0", own.text);
        Assert.Equal(Vector3.forward, hinge.connectedAnchor);
    }
}
