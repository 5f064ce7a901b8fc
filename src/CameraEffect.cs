/*
 * Applies a full-screen blur to the camera image whose strength follows game events. Three
 * event-center listeners, added in Awake and removed in OnDestroy, all route into SetBlurLevel.
 * SetBlurLevel turns a clamped level into an iteration count, a downsample shift and the radius
 * fields. OnRenderImage reads those fields every frame, animates the radius between its bounds,
 * and runs the blur material back and forth between two temporary textures.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour
{

    /// <summary>
    /// Looks up the blur shader by name on first access and caches it for later calls.
    /// </summary>
    public Shader shader
    {
        get
        {
            if (_shader == null)
            {
                _shader = Shader.Find("Custom/GaussianBlur");
            }
            return _shader;
        }
    }

    /// <summary>
    /// Creates the material from the shader on first access. OnRenderImage reads it through this
    /// getter every frame, so the material is built only once.
    /// </summary>
    public Material material
    {
        get
        {
            if (_material == null)
            {
                _material = new Material(shader);
            }
            return _material;
        }
    }

    public float blurRadius = 1.0f;
    private int downSample = 1;         // The larger the value the less clear
    public int iteration = 1;         // The larger the value the more blur

    [HideInInspector]
    public float fixedRadius;
    [HideInInspector]
    public float blurRadiusMin;
    [HideInInspector]
    public float blurRadiusMax;

    /// <summary>
    /// Reference resolution for deviceCoef, so the blur radius scales with the screen's pixel area.
    /// </summary>
    private int preferenceWidth = 1125;
    private int preferenceHeight = 2436;
    private float deviceCoef;
    private Material _material;

    private Shader _shader;

    void Awake()
    {
        // Listen it.
        UFEventCenter.AddListener(GalveRelEvent.GameEnd, GameEndHandler);
        UFEventCenter.AddListener<int>(GalveRelEvent.CameraBlurLevel, CameraBlurLevelHandler);
        UFEventCenter.AddListener<float>(GalveRelEvent.Drunkiness, DrunkinessHandler);


        // Pixel-area ratio to the reference screen. For example, 750x1334 gives 1000500 / 2740500
        // ≈ 0.365, and a 1125x2436 screen gives 1.0.
        deviceCoef = (Screen.width * Screen.height) * 1.0f / (preferenceWidth * preferenceHeight);




        Initial();
    }

    private void Initial()
    {
        SetBlurLevel(0);
    }

    private void OnDestroy()
    {
        // Revome listenning
        UFEventCenter.RemoveListener(GalveRelEvent.GameEnd, GameEndHandler);
        UFEventCenter.RemoveListener<int>(GalveRelEvent.CameraBlurLevel, CameraBlurLevelHandler);
        UFEventCenter.RemoveListener<float>(GalveRelEvent.Drunkiness, DrunkinessHandler);
    }

    // Handeler function
    private void DrunkinessHandler(float value)
    {
        SetBlurLevel((int)(value * GameData.BLUR_SPEED));
    }

    private void CameraBlurLevelHandler(int level)
    {
        SetBlurLevel(level);
    }

    private void GameEndHandler()
    {
        SetBlurLevel(0);
    }

    private void SetBlurLevel(int level)
    {
        // The clamped level becomes the number of blur iterations, so a higher level means more
        // passes per frame.
        level = Mathf.Clamp(level, GameData.BLUR_LEVEL_MIN, GameData.BLUR_LEVEL_MAX);
        this.iteration = level;
        if (level == 0)
        {
            blurRadiusMin = 0.0f;
            blurRadiusMax = 0.0f;
            // With downSample 0 and iteration 0, the targets stay at full resolution and
            // OnRenderImage only copies source to destination through rt1.
            this.downSample = 0;
            this.fixedRadius = 0.0f;
        }
        else
        {
            blurRadiusMin = GameData.BLUR_RADIUS_MIN * GameData.BLUR_STRENGTH;
            blurRadiusMax = GameData.BLUR_RADIUS_MAX * GameData.BLUR_STRENGTH;
            // Example: level 5 with deviceCoef 1 gives 0.5 * BLUR_STRENGTH. This fixed part is
            // added on top of the animated range.
            this.fixedRadius = (level / 10f) * deviceCoef * GameData.BLUR_STRENGTH;

            this.downSample = 2;
        }
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material)
        {
            // Mathf.PingPong moves back and forth between 0 and (max - min), so the radius
            // oscillates from min to max plus fixedRadius. When both bounds are 0, only
            // fixedRadius remains.
            this.blurRadius = Mathf.PingPong(0 + (Time.time / 4) * GameData.BLUR_GRADIENT_SPEED, blurRadiusMax - blurRadiusMin) + blurRadiusMin + fixedRadius;


            // Shifting right by downSample divides each side by 2^downSample. For example, 1080 >>
            // 2 = 270.
            RenderTexture rt1 = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);
            RenderTexture rt2 = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);

            Graphics.Blit(source, rt1);

            // Each iteration sets the offset on the y component, then on the x component, passing
            // rt1→rt2→rt1, so the result always ends in rt1.
            for (var i = 0; i < iteration; i++)
            {

                material.SetVector("_offsets", new Vector4(0, blurRadius, 0, 0));
                Graphics.Blit(rt1, rt2, material);

                material.SetVector("_offsets", new Vector4(blurRadius, 0, 0, 0));
                Graphics.Blit(rt2, rt1, material);
            }

            Graphics.Blit(rt1, destination);

            // The temporary textures are returned to Unity's pool every frame after the final
            // copy.
            RenderTexture.ReleaseTemporary(rt1);
            RenderTexture.ReleaseTemporary(rt2);
        }
    }
}
