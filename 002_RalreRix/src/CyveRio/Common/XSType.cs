/*
 * Declares two value kinds, String and Real, where String is the default.
 */
using System;

namespace CyveRio.Common
{
    public enum XSType { String, Real }
} // namespace CyveRio.Common
