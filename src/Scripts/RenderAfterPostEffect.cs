/*
 * Full-screen depth-of-field pass. Each frame it measures the target's distance from the camera,
 * normalises it into the camera's near-far range, and passes it with offsetDistance to the shader
 * that OnRenderImage blits the image through.
 */
using UnityEngine;

public class RenderAfterPostEffect : MonoBehaviour
{
    public Shader shader;
    public Camera camera;
    public GameObject target;
    public float focalDistance = 0.0f;
    public float focalDistanceN;
    [Range(0, 100)]
    public float nearBlurScale;	//模糊强度
    [Range(0, 1000)]
    public float farBlurScale;
    public bool onTarget = true;
    public float offsetDistance = 0.0008f;//为了计算近景远景在同一平面内

    private Material m_Material;
    private void OnEnable()
    {
        // The shader reads the camera's depth texture, so depth rendering is switched on whenever
        // the effect is enabled.
        camera.depthTextureMode |= DepthTextureMode.Depth;
    }

    // Called when start
    protected virtual void Start()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        if (!shader || !shader.isSupported)
        {
            enabled = false;
        }
    }

    /// <summary>
    /// Created on first use and destroyed in OnDisable, so it is rebuilt after the component is
    /// re-enabled; DontSave keeps it out of the saved scene.
    /// </summary>
    protected Material material
    {
        get
        {
            if (m_Material == null)
            {
                m_Material = new Material(shader);
                m_Material.hideFlags = HideFlags.DontSave;
            }
            return m_Material;
        }
    }
    //Called when the effect is disabled
    protected virtual void OnDisable()
    {
        if (m_Material)
        {
            Destroy(m_Material);
        }
    }

    //called after the camera was rendered to allow us to modify the end result
    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetFloat("focalDistance01", focalDistanceN);
        material.SetFloat("_OffsetDistance", offsetDistance);
        Graphics.Blit(source, destination, material);
    }

    private void Update()
    {
        if (onTarget)
        {
            Vector3 v = target.transform.position; //观察点的世界坐标
            focalDistance = camera.WorldToViewportPoint(v).z;
            // FocalDistance01 returns (distance - near) / (far - near); for example, near 0.3, far
            // 1000 and a target 100.3 units ahead give about 0.1, which becomes about 0.17 here.
            focalDistanceN = FocalDistance01(focalDistance) *1.7f;
        }
    }

    public void SetFocusTargetTransform(Transform t)
    {
        Vector3 v = t.position; //观察点的世界坐标
        focalDistance = camera.WorldToViewportPoint(v).z;
        // Same normalisation without the 1.7 factor; Update overwrites it on the next frame while
        // onTarget is true.
        focalDistanceN = (focalDistance - camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane);
    }
    private float FocalDistance01(float distance)
    {
        var point = camera.WorldToViewportPoint((distance - camera.nearClipPlane) * camera.transform.forward + camera.transform.position);
        float n = point.z / (camera.farClipPlane - camera.nearClipPlane);
        return n;
    }

}
