// Stand-in for the UnityScript runtime: only the namespace UnityScript.Lang, which scripts import
// and call nothing from.
namespace UnityScript.Lang
{
    public static class Extensions { }
}
