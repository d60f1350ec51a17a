/*
 * Remoting base class whose objects never expire under their lease.
 */
using System;
using System.Runtime.Remoting.Lifetime;

namespace PowerLanguage.Common
{
	public class MarshalByRefObjectInfiniteLifeTime : MarshalByRefObject
	{
        public override Object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // A zero initial lease time means the lease never runs out, so remoting does not
            // disconnect the object.
            lease.InitialLeaseTime = TimeSpan.Zero;
            return lease;
        }
	}
}
