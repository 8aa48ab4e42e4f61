using UnityEngine;

/// <summary>
/// The player's magnet: while active it pulls (once switched, pushes) every body in its cone and
/// gains charge, which a discharge spends on one push.
/// </summary>
public class Magnet : MonoBehaviour
{
    [SerializeField] private float _angle = 30f;
    [SerializeField] private float _range = 5f;
    [SerializeField] private float _strength = 100f;
    [SerializeField] private float _maxCharge = 3f;
    [SerializeField] private float _dischargeStrength = 10f;
    [SerializeField] private Color _pullColor = Color.blue;
    [SerializeField] private Color _pushColor = Color.red;

    private Player _player;
    private MagnetVisual _visual;
    private bool _magnetActive;
    private bool _pushing;
    private float _charge;
    private float _strengthFactor = 1f;
    private float _strengthTime;
    private float _currentRange;
    private float _rangeTime;

    /// <summary>
    /// Turning on starts the magnet sound; turning off stops it.
    /// </summary>
    public bool magnetActive
    {
        get { return _magnetActive; }
        set
        {
            if (value == _magnetActive)
            {
                return;
            }
            _magnetActive = value;
            if (value)
            {
                SoundManager.Instance.PlayMagnetSound();
            }
            else
            {
                SoundManager.Instance.StopMagnetSound();
            }
        }
    }

    private void Start()
    {
        _player = GetComponent<Player>();
        _visual = GetComponentInChildren<MagnetVisual>();
        _currentRange = _range;
        _visual.CreateVisual(_angle, _range, _pullColor);
    }

    private void Update()
    {
        if (_strengthTime > 0)
        {
            _strengthTime -= Time.deltaTime;
            if (_strengthTime <= 0)
            {
                _strengthFactor = 1f;
                _visual.setSpeedScale(1f);
            }
        }

        if (_rangeTime > 0)
        {
            _rangeTime -= Time.deltaTime;
            if (_rangeTime <= 0)
            {
                setRange(_range);
            }
        }
    }

    /// <summary>
    /// The visual shows every ray it recycles, so colour and visibility are applied each frame.
    /// </summary>
    private void LateUpdate()
    {
        _visual.UpdateColor(currentColor(), _magnetActive);
    }

    private void FixedUpdate()
    {
        if (!_magnetActive)
        {
            return;
        }
        // Negative force pulls toward the player.
        moveBodies((_pushing ? 1 : -1) * _strength * _strengthFactor, ForceMode.Acceleration);
        _charge = Mathf.Min(_charge + Time.deltaTime, _maxCharge);
    }

    public void switchMagnetismus()
    {
        _pushing = !_pushing;
    }

    /// <summary>
    /// Spends the whole charge on one push away from the player; without charge nothing happens.
    /// </summary>
    public void discharge()
    {
        if (_charge <= 0)
        {
            return;
        }
        moveBodies(_charge * _dischargeStrength, ForceMode.VelocityChange);
        SoundManager.Instance.PlayMagnetStrong();
        _charge = 0;
    }

    public void strengthPowerUp(float factor, float time)
    {
        _strengthFactor = factor;
        _strengthTime = time;
        _visual.setSpeedScale(factor);
    }

    public void rangePowerUp(float factor, float time)
    {
        setRange(_range * factor);
        _rangeTime = time;
    }

    private void setRange(float range)
    {
        _currentRange = range;
        _visual.UpdateWidthForInside(range);
        _visual.UpdateSides(_angle);
    }

    private Color currentColor()
    {
        return _pushing ? _pushColor : _pullColor;
    }

    /// <summary>
    /// Applies the force along the line from the player to every body in the cone, except the
    /// player's own and its magnet's, and marks a moved player as hit by this one.
    /// </summary>
    private void moveBodies(float force, ForceMode mode)
    {
        foreach (var body in FindObjectsOfType<Rigidbody>())
        {
            var offset = body.transform.position - transform.position;
            if (body.gameObject == gameObject || body == _player.magnetRigidbody ||
                offset.magnitude > _currentRange || Vector3.Angle(transform.forward, offset) > _angle)
            {
                continue;
            }
            body.AddForce(offset.normalized * force, mode);
            var hitPlayer = body.GetComponent<Player>();
            if (hitPlayer != null)
            {
                hitPlayer.lastPlayerHit = _player;
                hitPlayer.currentTimePlayerHit = 0;
            }
        }
    }
}
