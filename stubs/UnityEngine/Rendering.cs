// A plain stand-in for the Unity engine: renderers, materials and shaders, without drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Shader : Object
{
    static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
    // One shader object per name; an unknown name makes it.
    public static Shader Find(string name)
    {
        if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
        return s;
    }
}

public class Material : Object
{
    public Shader shader;
    readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
    public Material(Shader shader) { this.shader = shader; name = shader.name; }
    Material(Material m) : this(m.shader) { name = m.name + " (Instance)"; colors = new Dictionary<string, Color>(m.colors); }
    internal Material Copy() => new Material(this);
    public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
}

public class Renderer : Component
{
    public bool enabled = true;
    // The placeholder's size, given by the player; the bounds are a box of it around the world position.
    public Vector3 size = Vector3.one;
    public Bounds bounds => new Bounds(transform.position, size);
    public Material[] sharedMaterials = new Material[0];
    Material[] instances;
    // Reading materials copies the shared ones once; the copies then are this renderer's materials.
    public Material[] materials
    {
        get
        {
            if (instances == null) sharedMaterials = instances = Array.ConvertAll(sharedMaterials, m => m.Copy());
            return instances;
        }
    }
    public Material material => materials[0];
}

public class MeshRenderer : Renderer
{
}

public class LineRenderer : Renderer
{
    Vector3[] positions = new Vector3[0];
    float startWidth, endWidth;
    public bool useWorldSpace = true;
    public void SetVertexCount(int count) => Array.Resize(ref positions, count);
    public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
}

public class ParticleEmitter : Component
{
    public bool emit = true;
    int particleCount;
    public void Emit() => particleCount++;
    public void ClearParticles() => particleCount = 0;
}
