using UnityEngine;
using Xunit;

public class MagnetTests
{
    Magnet magnet;
    Rigidbody inside, outside;

    GameObject body(Vector3 position)
    {
        var go = new GameObject();
        go.transform.position = position;
        go.AddComponent<Rigidbody>();
        return go;
    }

    void load()
    {
        Game.Load("magnet", () =>
        {
            var sound = new GameObject().AddComponent<SoundManager>();
            sound.gameObject.AddComponent<AudioSource>();
            sound.magnetBegin = new AudioClip { name = "magnetBegin", length = 0.5f };
            sound.magnetLoop = new AudioClip { name = "magnetLoop" };
            sound.magnetStrong = new AudioClip { name = "magnetStrong" };
            var root = body(Vector3.zero);
            var player = root.AddComponent<Player>();
            player.enabled = false;
            magnet = root.AddComponent<Magnet>();
            var hinged = body(Vector3.forward);
            hinged.AddComponent<HingeJoint>();
            hinged.transform.SetParent(root.transform);
            player.magnetRigidbody = hinged.GetComponent<Rigidbody>();
            var visual = new GameObject();
            visual.transform.SetParent(hinged.transform);
            for (int i = 0; i < 2; i++) new GameObject().AddComponent<LineRenderer>().transform.SetParent(visual.transform);
            Engine.Set(visual.AddComponent<MagnetVisual>(), "_magnetMiddle", new Material());
            inside = body(new Vector3(0, 0, 3)).GetComponent<Rigidbody>();
            outside = body(new Vector3(3, 0, 0)).GetComponent<Rigidbody>();
        });
        Engine.Step();
    }

    [Fact]
    public void PullsInsideItsConeAndPushesOnceSwitched()
    {
        load();
        magnet.magnetActive = true;
        Engine.Step();
        Assert.True(inside.velocity.z < 0);
        Assert.Equal(Vector3.zero, outside.velocity);
        magnet.switchMagnetismus();
        Engine.Run(0.5f);
        Assert.True(inside.velocity.z > 0);
        Assert.Equal(Vector3.zero, outside.velocity);
    }

    [Fact]
    public void DischargesOnlyWithCharge()
    {
        load();
        Assert.Equal("", Game.Output(() => magnet.discharge()));
        Engine.Step();
        Assert.Equal(Vector3.zero, inside.velocity);
        magnet.magnetActive = true;
        Engine.Run(0.5f);
        magnet.magnetActive = false;
        inside.transform.position = new Vector3(0, 0, 3);
        inside.velocity = Vector3.zero;
        Assert.Contains("sound: magnetStrong", Game.Output(() => magnet.discharge()));
        Engine.Step();
        Assert.True(inside.velocity.z > 0);
        var velocity = inside.velocity;
        magnet.discharge();
        Engine.Step();
        Assert.Equal(velocity, inside.velocity);
    }
}
