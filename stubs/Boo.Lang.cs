// Stands in for Boo's runtime (Boo.Lang), which no registry serves: the one operator escolha calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Boo's string +: the two strings joined.</summary>
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
