using System;
using UnityEngine;

/// <summary>
/// Grows the managed heap once at startup, then removes itself.
/// </summary>
public class HeapExpander : MonoBehaviour
{
    /// <summary>
    /// Size in kilobytes. The default 8 * 1024 allocates about 8 MB in 1 KB blocks.
    /// </summary>
    public int kilobytes = 8 * 1024;

    void Start()
    {
        // Allocate the required amount of heap space on the .NET/Mono
        // runtime. This ensures there will be no GC spike before/while
        // entering gameplay.
        var arr = new byte[kilobytes][];

        for (int i = 0; i < arr.Length; ++i)
            arr[i] = new byte[1024];

        // Dropping the reference and collecting frees the blocks so later allocations can use that
        // space.
        arr = null;

        System.GC.Collect();

        // Destroy the allocation GameObject
        Destroy(gameObject);
    }
}
