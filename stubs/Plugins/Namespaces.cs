// Stands in for plug-ins whose namespaces the game imports but whose members it doesn't use.
namespace QQSPort { }
namespace BT { }
namespace Tacit.Protocol { }
namespace Tacit.Server.Data { }
namespace Random_Game { }
