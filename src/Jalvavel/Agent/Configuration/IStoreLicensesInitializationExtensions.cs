using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using Jalvavel.Agent.Storage;
using Jalvavel.Agent.Internal;
using Jalvavel.Agent.Configuration.Internal;

// These methods are just to drive improved IntelliSense over the Storage layer

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace Jalvavel.Agent.Configuration
{
    public static class IStoreLicensesInitializationExtensions
    {
        /// <summary>
        /// Only an IntelliSense aid: the cast throws InvalidCastException if the store does not
        /// also implement IInitializeStores.
        /// </summary>
        public static IInitializeStores Initialization(this IStoreLicenses that)
        {
            return (IInitializeStores)that;
        }
    }
}
