// Stand-in for the Boo runtime (Boo.Lang.Runtime) that UnityScript-compiled scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(int lhs, string rhs) => lhs + rhs;
        public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
    }
}
