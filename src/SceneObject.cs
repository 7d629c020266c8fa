/*
 * A pooled piece of the scene. Init stores its start position in a static slot by idx, deactivates
 * it and adds it to SafeObjPool under P_SCENE + idx. Dispose deactivates it and adds it back under
 * the same key, and Reset returns it to the stored position. Width measures the mesh's z extent
 * once and caches it.
 */
using NorvaDex.Utils;
using UnityEngine;
using System;

/// <summary>
/// 场景物件
/// </summary>
public class SceneObject : MonoBehaviour, IDisposable
{
    /// <summary>
    /// Indexes the static position array, so it must lie from 0 to MAX_SCENE_NUM - 1, and two
    /// objects sharing an idx overwrite each other's start position.
    /// </summary>
    public int idx;
    private static Vector3[] InitPositions = new Vector3[Global.MAX_SCENE_NUM];
    private float _width = 0f;

    public float Width
    {
        get
        {
            // Measured on first use and cached once positive. When the root has no MeshRenderer,
            // the child "Obj" is tried.
            if (_width <= 0)
            {
                MeshRenderer meshRender = this.gameObject.GetComponent<MeshRenderer>();
                if (meshRender == null)
                {
                    meshRender = this.transform.Find("Obj").GetComponent<MeshRenderer>();
                }
                if (meshRender == null)
                {
                    // A missing renderer is only logged before its bounds are read.
                    Debug.LogError("can't find scene object's meshrender");
                }
                _width = meshRender.bounds.size.z;
            }
            return _width;
        }
    }

    void Awake()
    {
        // The component starts disabled; Init disables it again.
        enabled = false;
    }

    public void Init()
    {
        this.enabled = false;
        this.gameObject.SetActiveRecursively(false);
        SafeObjPool<SceneObject>.Add(Global.P_SCENE + idx, this);

        InitPositions[idx] = transform.position;
    }

    public void Reset()
    {
        // Init must have run for this idx first, because that is where the position is stored.
        transform.position = InitPositions[idx];
    }

    #region IDisposable Members

    public void Dispose()
    {
        this.gameObject.SetActiveRecursively(false);
        SafeObjPool<SceneObject>.Add(Global.P_SCENE + idx, this);
    }

    #endregion

}
