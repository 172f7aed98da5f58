// Stand-in for the MiniJSON copy shipped inside the ShareSDK plug-in (cn.sharesdk.unity3d): real JSON via System.Text.Json.
using System.Text.Json;

namespace cn.sharesdk.unity3d
{
    public class MiniJSON
    {
        public static string jsonEncode(object json) { return JsonSerializer.Serialize<object>(json); }
    }
}
