// Namespaces of the engine wrapper that the tools import; they hold no managed types of their own here.
namespace ZenvoTia.Utility { internal static class NamespaceMarker { } }
namespace ZenvoTia.PGAssetManager { internal static class NamespaceMarker { } }
namespace ZenvoTia.Scene { internal static class NamespaceMarker { } }
namespace ZenvoTia.PGMath { internal static class NamespaceMarker { } }
namespace ZenvoTia.Data { internal static class NamespaceMarker { } }
namespace ZenvoTia.Core { internal static class NamespaceMarker { } }
namespace ZenvoTia.Animation { internal static class NamespaceMarker { } }
namespace PGMathLayer { internal static class NamespaceMarker { } }
