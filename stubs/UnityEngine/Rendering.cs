// Stand-in for the Unity engine (not Unity's code): no renderer, only what the scripts hand to one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1
    }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        // z: the distance along the camera's forward axis; x and y: the viewport point for a 60° vertical field of view on a square view.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var d = position - transform.position;
            float depth = Vector3.Dot(d, transform.forward);
            float size = 2 * depth * MathF.Tan(MathF.PI / 6);
            return new Vector3(0.5f + Vector3.Dot(d, transform.rotation * Vector3.right) / size, 0.5f + Vector3.Dot(d, transform.rotation * Vector3.up) / size, depth);
        }
    }

    public class Shader : Object
    {
        public bool isSupported => true;

        /// <summary>
        /// Any name gives a shader here; Unity gives null for an unknown one.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public float GetFloat(string name) => m_Floats.GetValueOrDefault(name);
    }

    public class RenderTexture : Object
    {
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
    }

    public class AudioSource : Behaviour
    {
    }
}
