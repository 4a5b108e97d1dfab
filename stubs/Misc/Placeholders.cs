// Stand-ins for packages src only names in using directives: each namespace holds one internal
// placeholder so the using compiles. Nothing in them is used.

namespace MyBox {
    internal static class NamespacePlaceholder { }
}

namespace FrostweepGames.Plugins.Modern_Message_Box {
    internal static class NamespacePlaceholder { }
}

namespace UnityEngine.Playables {
    internal static class NamespacePlaceholder { }
}

namespace UnityEngine.Networking {
    internal static class NamespacePlaceholder { }
}

namespace UnityEngine.Profiling {
    internal static class NamespacePlaceholder { }
}
