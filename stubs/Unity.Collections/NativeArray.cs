// Stand-in for Unity.Collections.NativeArray<T>, Allocator and NativeArrayOptions (small working
// replacement over a managed array). Copies of the struct share the buffer, so after Dispose
// every copy throws on access, as Unity's safety checks do.
using System;

namespace Unity.Collections {
    public enum Allocator {
        Invalid = 0,
        Persistent = 4,
    }

    public enum NativeArrayOptions {
        UninitializedMemory = 0,
        ClearMemory = 1,
    }

    public struct NativeArray<T> : IDisposable where T : struct {
        sealed class Buffer {
            public T[] items;
        }

        Buffer m_Buffer;

        /// <summary>
        /// Allocator and options are ignored here: the managed array always starts zeroed, even
        /// with UninitializedMemory, and Allocator.Invalid is accepted, where Unity throws an
        /// ArgumentException.
        /// </summary>
        public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory) {
            if (length < 0) throw new ArgumentOutOfRangeException(nameof(length), "Length must be >= 0");
            m_Buffer = new Buffer { items = new T[length] };
        }

        public bool IsCreated => m_Buffer != null;

        public int Length => Items.Length;

        public T this[int index] {
            get => Items[index];
            set => Items[index] = value;
        }

        T[] Items {
            get {
                if (m_Buffer == null || m_Buffer.items == null)
                    throw new ObjectDisposedException("The NativeArray has been deallocated or was never allocated.");
                return m_Buffer.items;
            }
        }

        public void Dispose() {
            if (m_Buffer == null) throw new InvalidOperationException("The NativeArray can not be Disposed because it was not allocated.");
            if (m_Buffer.items == null) throw new ObjectDisposedException("The NativeArray has already been disposed.");
            m_Buffer.items = null;
            m_Buffer = null;
        }

        public static void Copy(NativeArray<T> src, NativeArray<T> dst, int length) {
            Array.Copy(src.Items, dst.Items, length);
        }
    }
}
