// Plain stand-in for the Unity engine, which cannot run here: renderers, the camera and sound. Nothing
// is drawn; each sound that plays is written as a line to standard output.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
        public Material material { get => materials[0]; set => materials = new[] { value }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public enum LineTextureMode
    {
        Tile
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public Color startColor, endColor;
        public bool useWorldSpace = true;
        public LineTextureMode textureMode;
        public float widthMultiplier = 1;

        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetPositions(Vector3[] values) => Array.Copy(values, positions, Math.Min(values.Length, positions.Length));
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Camera : Component
    {
        public static Camera main => Object.FindObjectOfType<Camera>();

        // A view straight down: screen x and y are world x and z from the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(p.x - c.x, p.z - c.z, c.y - p.y);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => Console.WriteLine("sound: " + clip.name);
        public void PlayOneShot(AudioClip c) => Console.WriteLine("sound: " + c.name);
        public void Stop() => Console.WriteLine("sound stopped: " + clip?.name);
    }
}
