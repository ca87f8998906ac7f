using System;
using System.Collections.Generic;

public sealed class EntryCollection : List<ServiceInfo>
{
    public EntryCollection()
        : base()
    {
    }

    public ServiceInfo FindByName(string serviceName)
    {
        return Find(delegate(ServiceInfo info) { return info.ServiceName.Equals(serviceName, StringComparison.InvariantCultureIgnoreCase); });
    }
}
