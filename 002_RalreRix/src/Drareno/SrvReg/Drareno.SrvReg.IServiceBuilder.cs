/*
 * Describes a builder by its service Type and name, and creates the service object.
 */
using System;

namespace Drareno.SrvReg
{
    public interface IServiceBuilder
    {
        Type ServiceType { get; }
        string ServiceName { get; }
        object BuildService();
    }
}
