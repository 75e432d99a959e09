// Stands in for plug-ins whose namespaces the game imports but whose members it doesn't use.
// A namespace exists in an assembly only through a type, so each holds one internal marker.
namespace QQSPort { internal static class Marker { } }
namespace BT { internal static class Marker { } }
namespace Tacit.Protocol { internal static class Marker { } }
namespace Tacit.Server.Data { internal static class Marker { } }
namespace Random_Game { internal static class Marker { } }
