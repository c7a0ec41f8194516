/*
 * Marker attribute with no members, for classes and interfaces.
 */
using System;

namespace Reliable.CrossCuttingServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class ProvidesCrossCuttingServiceAttribute : Attribute
    {
    }
}
