/*
 * Callback contract for IFTOService; every operation is one-way, so the service never waits for
 * replies.
 */
using System.ServiceModel;

namespace FTOProxy.Interface
{
	public interface IFTOCallBack
	{
		[OperationContract(IsOneWay = true)]
		void Ping();
		[OperationContract(IsOneWay = true)]
		void Showed(long handle);
		[OperationContract(IsOneWay = true)]
		void Closed(long handle);
	}

}
