using UnityEngine;

/// <summary>
/// Cube light effect.
/// Light oscillation on the border of the cube.
/// </summary>
public class CubeLightEffect : MonoBehaviour
{
    /// <summary>
    /// Gets or sets the oscillation speed.
    /// </summary>
    /// <value> The oscillation speed of the effect. </value>
    [Range(0.0f, 50.0f)] public float oscillationSpeed = 5f;

    /// <summary>
    /// Gets or sets the emissive color.
    /// </summary>
    /// <value> The emissive color the effect. </value>
    public Color emissive = new Color(0.3676474f, 0.8035f, 1, 1);
    /// <summary>
    /// Gets or sets the material of the cube.
    /// </summary>
    /// <value> The material of the cube. </value>
    private Material m;
    private float occillation = 0;
    /// <summary>
    /// Gets or sets the glow power.
    /// </summary>
    /// <value> The glow power of the cube. </value>
    [Range(1.0f, 3.0f)] public float glowPower = 1f;
    /// <summary>
    /// Gets or sets the amplitude.
    /// </summary>
    /// <value> The amplitude of the effect. </value>
    [Range(0.0f, 1.5f)] public float amplitude = 0.1f;
    private float power = 1f;

    private void Start()
    {
        this.m = GetComponent<Renderer>().material;
    }

    /// <summary>
    /// The oscillation stays between 0 and twice amplitude, so power runs from glowPower to
    /// glowPower + 2·amplitude, e.g. 1 to 1.2 by default.
    /// </summary>
    private void FixedUpdate()
    {
        this.occillation =
            (Mathf.Sin(Time.time * this.oscillationSpeed) * this.amplitude) + this.amplitude;
        this.power = this.glowPower + this.occillation;
        this.m.SetColor("_EmissionColor", this.emissive * this.power);
    }

    /// <summary>
    /// Restores the field defaults; the material is updated on the next FixedUpdate.
    /// </summary>
    public void reset()
    {
        emissive = new Color(0.3676474f, 0.8035f, 1, 1);
        oscillationSpeed = 5f;
        glowPower = 1f;
        amplitude = 0.1f;
    }
}
