using System;
using System.Collections.Generic;

public sealed class EntryCollection : List<ServiceInfo>
{
    public EntryCollection()
        : base()
    {
    }

    public ServiceInfo FindByName(string strName)
    {

     ServiceInfo ct =   Find(delegate(ServiceInfo info) { return info.ServiceName.Equals(strName, StringComparison.InvariantCultureIgnoreCase); });

    return ct;
    }
}
