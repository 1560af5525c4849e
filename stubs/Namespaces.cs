// Stands in for the engine's scripting API: namespaces the scripts name in `using` lines but take
// nothing from. Not the engine. A namespace with no type is not written into the assembly, so each
// holds one empty internal marker.
namespace UnityEngine { internal static class NamespaceMarker { } }
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.AI { internal static class NamespaceMarker { } }
namespace BorealisScript { internal static class NamespaceMarker { } }
namespace BBTEditor { internal static class NamespaceMarker { } }
namespace Chobitsu.Audio { internal static class NamespaceMarker { } }
namespace Chobitsu.Utilities { internal static class NamespaceMarker { } }
namespace Chobitsu.Managers { internal static class NamespaceMarker { } }
namespace Chobitsu.Managers.Scenes { internal static class NamespaceMarker { } }
