/*
 * Draws a magnet cone from two child side LineRenderers, rotated by plus and minus the angle, and
 * a queue of spawned three-point chevron LineRenderers that travel outward along local z.
 * CreateVisual must run first, because it sets the angle, width and color, builds the side lines
 * and fills the queue. Each Update scrolls every chevron's texture, moves it outward at
 * _speedOutwards times the speed scale, and widens it so its ends stay on the sides. When the
 * front chevron passes width - 2, it is destroyed and a new one is spawned at _startSkip, so the
 * chevron count stays constant.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagnetVisual : MonoBehaviour
{
    [SerializeField] private Material _magnetMiddle;

    [SerializeField] private float _speedOutwards;

    [SerializeField] private float _speedX;

    [SerializeField] private float _strengthVibration;
    [SerializeField] private float _distanceBetweenRays;
    [SerializeField] private float _startSkip;

    private LineRenderer _left;
    private LineRenderer _right;

    private Queue<RendererValuePair> _lineRenderers = new Queue<RendererValuePair>();
    private float _speedScale = 1f;
    private float _width;
    private float _angle;
    private Color _color;

    private void Awake()
    {
        // Needs at least two child LineRenderers; the first one found becomes the left side and
        // the second becomes the right.
        LineRenderer[] renderers = GetComponentsInChildren<LineRenderer>();
        _left = renderers[0];
        _right = renderers[1];
    }

    private void Update()
    {
        foreach (var container in _lineRenderers)
        {
            var lr = container.lineRenderer;
            // Reading lr.material gives each chevron its own material instance, which is why the
            // recycled one's material is destroyed explicitly below.
            lr.material.mainTextureOffset = new Vector2(lr.material.mainTextureOffset.x + Time.deltaTime * _speedX,
                lr.material.mainTextureOffset.y);
            container.distanceOnLine += Time.deltaTime * _speedOutwards * _speedScale;
            lr.transform.localPosition = Vector3.forward * container.distanceOnLine;
            // Half-width grows with distance: at 30 degrees and distance 4 the ends sit at x =
            // ±tan(30°)·4 ≈ ±2.31, on the rays rotated by ±angle.
            Vector3[] positions =
            {
                new Vector3(-Mathf.Tan(_angle * Mathf.Deg2Rad) * container.distanceOnLine, 0, 0),
                new Vector3(0, 0, 0),
                new Vector3(Mathf.Tan(_angle * Mathf.Deg2Rad) * container.distanceOnLine, 0, 0),
            };
            lr.positionCount = 3;
            lr.SetPositions(positions);
        }

        // Only the front needs checking, because it was enqueued first and every chevron moves at
        // the same speed; at most one chevron is recycled per frame.
        if (_lineRenderers.Count > 0 && _lineRenderers.Peek().distanceOnLine > _width - 2)
        {
            RendererValuePair container = _lineRenderers.Dequeue();
            Destroy(container.lineRenderer.material);
            Destroy(container.lineRenderer.gameObject);
            InitLineRenderer(_startSkip);
        }
    }

    public void CreateVisual(float angle, float width, Color colorSide)
    {
        _angle = angle;
        _width = width;
        _color = colorSide;
        // UpdateSides reads _width, so the fields above must be assigned first.
        UpdateSides(angle);
        _lineRenderers.Clear();

        // The count uses a 0.5 step while positions use _distanceBetweenRays: width 10 and skip 1
        // give 18 chevrons at 1 + 17·spacing down to 1, so the farthest is queued first.
        int amount = (int)((_width - _startSkip) / 0.5f);
        for (int i = amount - 1; i >= 0; i--)
        {
            float value = _startSkip + i * _distanceBetweenRays;
            InitLineRenderer(value);
        }

        // This also colors the side lines, which InitLineRenderer never touches.
        UpdateColor(colorSide, true);
    }

    /// <summary>
    /// showLines affects only the chevrons; the side lines stay visible either way.
    /// </summary>
    public void UpdateColor(Color c, bool showLines)
    {
        // "left" and "right" Linerenderer
        _left.startColor = c;
        _left.endColor = c;
        _right.startColor = c;
        _right.endColor = c;

        foreach (RendererValuePair container in _lineRenderers)
        {
            container.lineRenderer.enabled = showLines;
            container.lineRenderer.startColor = c;
            container.lineRenderer.endColor = c;
        }
    }

    /// <summary>
    /// Scales only outward travel in Update; texture scrolling ignores it.
    /// </summary>
    public void setSpeedScale(float s)
    {
        _speedScale = s;
    }

    public void UpdateSides(float angle)
    {
        _left.transform.localRotation = Quaternion.Euler(0, -angle, 0);
        _right.transform.localRotation = Quaternion.Euler(0, angle, 0);

        // Side lines get one point every 0.5 units, then a final point that adds the remainder of
        // width minus skip over 0.5.
        int amount = (int)((_width - _startSkip) / 0.5f);
        // Width 10 and skip 1 give amount 18 and rest 0, so points run 1, 1.5 … 10 and then 10
        // again; width 10.3 ends at 10.3.
        float rest = (_width - _startSkip) % 0.5f;
        List<Vector3> vectors = new List<Vector3>();
        for (int i = 0; i <= amount; i++)
        {
            vectors.Add(new Vector3(0, 0, _startSkip + i * 0.5f));
        }

        vectors.Add(new Vector3(0, 0, amount * 0.5f + rest + _startSkip));

        _left.positionCount = vectors.Count;
        _right.positionCount = vectors.Count;
        _left.SetPositions(vectors.ToArray());
        _right.SetPositions(vectors.ToArray());
    }

    /// <summary>
    /// Only the field changes: the side lines keep their length until UpdateSides or CreateVisual
    /// runs, while the recycle threshold in Update uses the new width at once.
    /// </summary>
    public void UpdateWidthForInside(float width)
    {
        Debug.Log($"Updated width to {width}");
        _width = width;
    }

    /// <summary>
    /// Spawns a chevron child at distance value along local z, sized by the same tan rule Update
    /// uses, and appends it to the back of the queue.
    /// </summary>
    private void InitLineRenderer(float value)
    {
        GameObject go = new GameObject();
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.forward * value;
        go.transform.localRotation = Quaternion.Euler(0, 0, 0f);
        go.transform.localScale = Vector3.one;
        LineRenderer lineRenderer = go.AddComponent<LineRenderer>();
        lineRenderer.material = _magnetMiddle;
        lineRenderer.startColor = _color;
        lineRenderer.endColor = _color;
        lineRenderer.useWorldSpace = false;
        lineRenderer.textureMode = LineTextureMode.Tile;
        lineRenderer.widthMultiplier = 0.1f;
        lineRenderer.enabled = true;
        Vector3[] positions =
        {
            new Vector3(-Mathf.Tan(_angle * Mathf.Deg2Rad) * value, 0, 0),
            new Vector3(0, 0, 0),
            new Vector3(Mathf.Tan(_angle * Mathf.Deg2Rad) * value, 0, 0),
        };
        lineRenderer.positionCount = 3;
        lineRenderer.SetPositions(positions);
        _lineRenderers.Enqueue(new RendererValuePair(lineRenderer, value));
    }

    /// <summary>
    /// Pairs a chevron with its current distance from the origin, which Update advances every
    /// frame.
    /// </summary>
    private class RendererValuePair
    {
        public LineRenderer lineRenderer;
        public float distanceOnLine;

        public RendererValuePair(LineRenderer lineRenderer, float distanceOnLine)
        {
            this.lineRenderer = lineRenderer;
            this.distanceOnLine = distanceOnLine;
        }
    }
}
