/*
 * Internal NotNull marker attribute for fields, parameters, properties and return values; derived
 * members do not inherit it.
 */
namespace System.Diagnostics.CodeAnalysis
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, Inherited = false)]
    internal sealed class NotNullAttribute : Attribute
    {
        public NotNullAttribute()
        {
        }
    }
}
