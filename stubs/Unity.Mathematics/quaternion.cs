// Stand-in for Unity.Mathematics.quaternion. The game only names it in a using alias, so this
// type is empty.
#pragma warning disable CS8981 // lower-case type names, as in Unity.Mathematics

namespace Unity.Mathematics {
    public struct quaternion {
    }
}
