#pragma warning disable
namespace System.Runtime.CompilerServices
{
    // Used to indicate the ref safety rules version available. This is used to detect if some newer rules are available or not.
    [global::System.AttributeUsage(global::System.AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : global::System.Attribute
    {
        public readonly int Version;

        public RefSafetyRulesAttribute(int r)
        {
            this.Version = r;
        }
    }
}

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : global::System.Attribute
    {
        public EmbeddedAttribute()
        {
        }
    }
}
#pragma warning restore
