// Stand-in for two engine namespaces that src/ imports and uses nothing of.
namespace UnityEngine.EventSystems
{
    internal static class Imported
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class Imported
    {
    }
}
