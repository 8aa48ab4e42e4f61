using UnityEngine;
using Xunit;

public class MagnetTests
{
    Rigidbody inside, outside;

    // One pad player at (-5, 1, -5) facing +z, a block ahead of it and one beside it.
    void load()
    {
        Game.Level(new[] { 1 });
        inside = Game.Find("Block1").GetComponent<Rigidbody>();
        inside.transform.position = new Vector3(-5, 1, -2);
        outside = Game.Find("Block2").GetComponent<Rigidbody>();
        outside.transform.position = new Vector3(-2, 1, -5);
    }

    [Fact]
    public void PullsInsideItsConeAndPushesOnceSwitched()
    {
        load();
        Input.SetAxis("j1Charger", 1);
        Engine.Run(0.04f);
        Assert.True(inside.velocity.z < 0);
        Game.Press("j1Switcher");
        Engine.Run(0.5f);
        Input.SetAxis("j1Charger", 0);
        Assert.True(inside.velocity.z > 0);
        Assert.Equal(Vector3.zero, outside.velocity);
    }

    [Fact]
    public void DischargesOnlyWithCharge()
    {
        load();
        Assert.DoesNotContain("magnetStrong", Game.Output(() => Game.Tilt("j1Discharge")));
        Assert.Equal(Vector3.zero, inside.velocity);
        Game.Tilt("j1Charger");
        var pulled = inside.velocity.z;
        Assert.Contains("sound: magnetStrong", Game.Output(() => Game.Tilt("j1Discharge")));
        Assert.True(inside.velocity.z > pulled);
    }
}
