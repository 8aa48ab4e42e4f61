/*
 * Covers the pickups: walking onto one plays a sound, removes it and changes the player, with an
 * effect object that ends by itself. Once every change has run out, the magnet is back to normal.
 */
using UnityEngine;
using Xunit;

public class PickupTests
{
    Player player;

    /// <summary>
    /// Puts the player on the pickup and lets one frame pass, which must be enough to collect it.
    /// </summary>
    string collect(string pickup)
    {
        var output = Game.Output(() =>
        {
            player.transform.position = Game.Find(pickup).transform.position;
            Engine.Step();
        });
        Assert.Contains("sound: plop", output);
        Assert.DoesNotContain(Engine.active, g => g.name == pickup);
        return output;
    }

    // How far the newest magnet ray travels in one frame.
    float travel()
    {
        // The newest ray is the last line renderer under Visual; its movement over one frame
        // measures the magnet's strength.
        var ray = Game.Find("Visual").transform.GetComponentsInChildren<LineRenderer>()[^1].transform;
        var z = ray.localPosition.z;
        Engine.Step();
        return ray.localPosition.z - z;
    }

    [Fact]
    public void PlayersTakeEachPickupsEffect()
    {
        player = Game.Level(new[] { 1 })[0];
        collect("Stun");
        // Stun lasts 2 seconds; its effect is a child of the player, sits 1 unit from Star2 after
        // a frame and is gone 2 seconds later.
        Assert.Equal(2, player.stunDuration, 1);
        var stun = Game.Find("StunEffect");
        Assert.Equal(player.transform, stun.transform.parent);
        Engine.Step();
        Assert.Equal(1, Vector3.Distance(stun.transform.position, Game.Find("Star2").transform.position), 3);
        Engine.Run(2);
        Assert.True(stun == null);

        var normal = travel();
        collect("Stronger");
        // Stronger doubles a ray's travel per frame; its effect has grown to scale 0.75 by 1
        // second and is gone by 1.6.
        Assert.Equal(2 * normal, travel(), 4);
        var stronger = Game.Find("StrongerEffect");
        Engine.Run(0.4f);
        Assert.InRange(stronger.transform.localScale.x, 0.1f, 0.7f);
        Engine.Run(0.6f);
        Assert.Equal(Vector3.one * 0.75f, stronger.transform.localScale);
        Engine.Run(0.6f);
        Assert.True(stronger == null);

        collect("SpeedUp");
        // SpeedUp sets speed to 7.5; its effect goes between 0.7 and 0.8 seconds.
        Assert.Equal(7.5f, player.speed);
        var speed = Game.Find("SpeedUpEffect");
        Engine.Run(0.7f);
        Assert.True(speed != null);
        Engine.Run(0.1f);
        Assert.True(speed == null);

        var side = Game.Find("Left").GetComponent<LineRenderer>();
        Assert.Equal(10, side.positionCount);
        Assert.Contains("Magnet just got wider", collect("Wider"));
        // Wider takes the side line from 10 to 20 points, and its effect's first child turns 1.8
        // degrees on x each frame.
        Assert.Equal(20, side.positionCount);
        var line = Game.Find("WiderEffect").transform.GetChild(0);
        Engine.Step();
        var angle = line.localEulerAngles.x;
        Engine.Step();
        Assert.Equal(angle + 1.8f, line.localEulerAngles.x, 3);

        // Ten seconds on, the side line's point count and the ray's travel are back to where they
        // started.
        Engine.Run(10);
        Assert.Equal(10, side.positionCount);
        Assert.Equal(normal, travel(), 4);
    }

    [Fact]
    public void TheStrongerEffectRefusesAScaleThatIsNotUniform()
    {
        Game.Level(new[] { 1 });
        var odd = new GameObject();
        odd.transform.localScale = new Vector3(1, 2, 1);
        odd.AddComponent<MagnetStrongerPickupEffect>();
        // A scale that is not uniform makes the effect throw an ArgumentException on its first
        // frame, which gets printed, and the object is still there 2 seconds later.
        Assert.Contains("ArgumentException", Game.Output(Engine.Step));
        Engine.Run(2);
        Assert.True(odd != null);
    }
}
