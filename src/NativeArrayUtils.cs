/*
 * Grow-only helpers for managed arrays and Unity NativeArrays. Each one returns at once when the
 * array already has the requested capacity. Otherwise it allocates a larger array, copies the old
 * contents to the front and stores the new array in the ref argument.
 */
using System;
using Unity.Collections;

public static class NativeArrayUtils
{
    /// <summary>
    /// A null array yields a fresh array of default values; a larger existing array is left as is,
    /// so it never shrinks.
    /// </summary>
    public static void ArrayEnsureCapacity<T>(ref T[] data, int capacityRequested)
    {
        if (data != null && data.Length >= capacityRequested)
            return;

        var newArray = new T[capacityRequested];
        if (data != null)
        {
            if (data.Length > 0) Array.Copy(data, newArray, data.Length);
            data = null; // Help GC            
        }
        data = newArray;
    }

    public static void NativeArrayEnsureCapacity<T>(ref NativeArray<T> data, int capacityRequested, Allocator allocator) where T : struct
    {
        if (data.IsCreated && data.Length >= capacityRequested)
            return;

        // With uninitialized memory, elements past the old length hold arbitrary values until
        // written. The old array is disposed, so any other copy of that struct refers to freed
        // memory.
        var newArray = new NativeArray<T>(capacityRequested, allocator, NativeArrayOptions.UninitializedMemory);
        if (data.IsCreated)
        {
            NativeArray<T>.Copy(data, newArray, data.Length);
            data.Dispose();
        }
        data = newArray;
    }

    public static void NativeArrayEnsureCapacityWithFill<T>(ref NativeArray<T> data, int capacityRequested,
        T fillValue, Allocator allocator) where T : struct
    {
        if (data.IsCreated && data.Length >= capacityRequested)
            return;
        
        var newArray = new NativeArray<T>(capacityRequested, allocator, NativeArrayOptions.UninitializedMemory);
        int currentLength = 0;
        if (data.IsCreated)
        {
            NativeArray<T>.Copy(data, newArray, data.Length);
            currentLength = data.Length;

            data.Dispose();
        }
        data = newArray;
    
        // Only the newly added slots are filled; for example, growing from 4 to 10 writes indexes
        // 4 to 9.
        for (int i = currentLength, length = data.Length; i < length; ++i)
            data[i] = fillValue;
    }

    /// <summary>
    /// count must not exceed data.Length; only the first count elements are written.
    /// </summary>
    public static void NativeArrayFill<T>(ref NativeArray<T> data, T fillValue, int count) where T : struct
    {
        for (int i = 0; i < count; ++i)
            data[i] = fillValue;
    }
}
