/*
 * Receives exceptions for logging through a single Log method.
 */
using System;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface IExceptionLogger
    {
        void Log(Exception exception);
    }
}
