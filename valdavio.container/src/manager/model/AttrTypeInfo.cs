/*
 * Member values are distinct powers of two, so they combine bitwise.
 */
using System;

namespace valdavio.container.manager.model
{
    public enum AttrTypeInfo
    {
           Type=1,
           Field=2,
           Event = 4,
           Method = 8,
    }
}
