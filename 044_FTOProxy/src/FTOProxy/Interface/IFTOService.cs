/*
 * WCF service contract that requires a session and calls clients back through IFTOCallBack. Only
 * Ping is request-reply and returns a bool. Show and UnSubscribe are one-way and take a
 * ShowParameters value whose 64-bit fields identify the owner and the strategy.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using FTOProxy.EnumsType;

namespace FTOProxy.Interface
{
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IFTOCallBack))]
	public interface IFTOService
	{
		[OperationContract(IsOneWay = false)]
		bool Ping();
		[OperationContract(IsOneWay = true)]
		void Show(ShowParameters parameters);
		[OperationContract(IsOneWay = true)]
		void UnSubscribe(ShowParameters parameters);
	}

	public struct ShowParameters
	{
		[MarshalAs(UnmanagedType.U8)]
		public Int64 OwnerProcessId;
		[MarshalAs(UnmanagedType.U8)]
		public Int64 Owner;
		public ETypeShow ShowType;
		public ETypeView ViewType;
		[MarshalAs(UnmanagedType.U8)]
		public Int64 StrategyProcessId;
		[MarshalAs(UnmanagedType.U8)]
		public Int64 StrategyId;
	}
}
