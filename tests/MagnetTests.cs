/*
 * Tests one pad player's magnet: pull and push on blocks inside and outside its cone, discharge,
 * the line renderers drawing the cone and rays, and the rope to the magnet.
 */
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
        // Holding the charger pulls the front block toward the player at z -5, so its z velocity
        // goes negative; after the switcher the block is pushed away, while the block beside the
        // player never moves.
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
        // With no charge, discharge plays nothing and moves nothing; after one frame of charging
        // it plays the strong sound and raises the block's z velocity above the pull's.
        Assert.DoesNotContain("magnetStrong", Game.Output(() => Game.Tilt("j1Discharge")));
        Assert.Equal(Vector3.zero, inside.velocity);
        Game.Tilt("j1Charger");
        var pulled = inside.velocity.z;
        Assert.Contains("sound: magnetStrong", Game.Output(() => Game.Tilt("j1Discharge")));
        Assert.True(inside.velocity.z > pulled);
    }

    [Fact]
    public void TheVisualLaysRaysAndSidesAndTheRopeFollows()
    {
        var player = Game.Level(new[] { 1 })[0];
        var visual = Game.Find("Visual").transform;
        var lines = visual.GetComponentsInChildren<LineRenderer>();
        Assert.Equal(10, lines.Length);
        // Ten lines make up the visual; the first is turned to yaw 330 and ends at z 5, and the
        // last is a ray whose third point lies on the 30 degree edge, x being tan 30 times its z.
        Assert.Equal(330, lines[0].transform.localEulerAngles.y, 2);
        Assert.Equal(5, lines[0].GetPosition(lines[0].positionCount - 1).z);
        var ray = lines[^1];
        Assert.Equal(Mathf.Tan(30 * Mathf.Deg2Rad) * ray.transform.localPosition.z, ray.GetPosition(2).x, 4);
        // The ray only shows while charging; old lines are destroyed as new ones come, so the
        // third is gone yet ten remain.
        Assert.False(ray.enabled);
        Input.SetAxis("j1Charger", 1);
        Engine.Run(0.2f);
        Input.SetAxis("j1Charger", 0);
        Assert.True(ray.enabled);
        Assert.True(lines[2] == null);
        Assert.Equal(10, visual.GetComponentsInChildren<LineRenderer>().Length);

        player.transform.position = new Vector3(1, 1, 1);
        Engine.Step();
        var rope = player.GetComponentInChildren<Rope>().GetComponent<LineRenderer>();
        // After a frame the rope runs from the player to the magnet's rigidbody.
        Assert.Equal(player.transform.position, rope.GetPosition(0));
        Assert.Equal(player.magnetRigidbody.transform.position, rope.GetPosition(1));
    }
}
