// Engine stand-in: more built-in components that only hold their values: CanvasGroup, LODGroup, ParticleSystem.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Material
    {
        public Texture mainTexture { get { return properties.TryGetValue("_MainTex", out var v) ? v as Texture : null; } set { properties["_MainTex"] = value; } }
        public Vector2 mainTextureOffset { get { return properties.TryGetValue("_MainTex_Offset", out var v) ? (Vector2)v : Vector2.zero; } set { properties["_MainTex_Offset"] = value; } }
        public Vector2 mainTextureScale { get { return properties.TryGetValue("_MainTex_Scale", out var v) ? (Vector2)v : Vector2.one; } set { properties["_MainTex_Scale"] = value; } }
    }

    public partial class Renderer
    {
        private Material[] otherMaterials = new Material[0];
        [NonSerialized] private bool ownsOthers;

        /// <summary>All the renderer's materials (the first is sharedMaterial), each copied for this renderer on the first read, as material is.</summary>
        public Material[] materials
        {
            get
            {
                if (!ownsOthers) { otherMaterials = otherMaterials.Select(m => m == null ? null : new Material(m)).ToArray(); ownsOthers = true; }
                return sharedMaterial == null && otherMaterials.Length == 0 ? new Material[0] : new[] { material }.Concat(otherMaterials).ToArray();
            }
            set
            {
                material = value != null && value.Length > 0 ? value[0] : null;
                otherMaterials = value == null ? new Material[0] : value.Skip(1).ToArray();
                ownsOthers = false;
            }
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    /// <summary>A group that is not interactable makes the Selectables under it not interactable (see Selectable.IsInteractable).</summary>
    public sealed class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        public bool ignoreParentGroups;
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    /// <summary>GetLODs returns a copy; changes apply through SetLODs.</summary>
    public sealed class LODGroup : Component
    {
        private LOD[] lods = new LOD[0];

        public LOD[] GetLODs() => Copy(lods);
        public void SetLODs(LOD[] value) => lods = Copy(value ?? new LOD[0]);

        private static LOD[] Copy(LOD[] source) =>
            source.Select(l => new LOD(l.screenRelativeTransitionHeight, l.renderers?.ToArray() ?? new Renderer[0])).ToArray();
    }

    /// <summary>Holds its settings and the particles given to it (SetParticles); it simulates nothing.</summary>
    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public float rotation { get; set; }
        }

        public float duration = 5f;
        public float startLifetime = 5f;
        public float startRotation;
        public Color startColor = Color.white;
        public bool enableEmission = true;
        public int maxParticles = 1000;
        public float time;
        [NonSerialized] private List<Particle> particles = new List<Particle>();

        public int particleCount => particles.Count;

        /// <summary>Copies the particles into the array as far as it goes and returns how many were copied.</summary>
        public int GetParticles(Particle[] array)
        {
            int n = Math.Min(array.Length, particles.Count);
            particles.CopyTo(0, array, 0, n);
            return n;
        }

        public void SetParticles(Particle[] array, int size)
        {
            particles = array.Take(Math.Min(size, Math.Min(array.Length, maxParticles))).ToList();
        }
    }
}
