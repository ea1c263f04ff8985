/*
 * Property names that can be passed to the Enum overloads of LogContextHelper.Add. Values are
 * implicit, with ApplicationName as 0.
 */
using System;

namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// Summary description for CoreProperty.
	/// </summary>
	public enum CoreProperty
	{
		ApplicationName,
		AppNameLong,
		ApplicationVersion,
		ElapsedTime,
		ELBCategory,
		ELBPriority,
		EntCode,
		EntString,
		EntSystem,
		EntUnitType,
		Exception,
		FirmName,
		Guid, 
		HostName,
		ImpUserID,
		IPAddrHost,
		IPAddrCallee,
		IPAddress,
		IPAddrTFClient,
		LocalTime, 
		Message,
		MethodName,
		MethodParameter,
		MethodParameterType,
		Parent,
		ProcessName,
		ProcessID,
		ProcessAcctName,
		ReturnVal,
		SessionID,
		SessionToken,
		SSOAppId,
		SSOPassword,
		SSOOther,
		SSOUsername,
		StoredProcResult,
		SubID,
		Subsystem,
		Symbol,
		UserGuid,
		UserID,
		UserSSO,
		ThreadName,
		ThreadID,
		ThreadAccountName,
		TimeToLive,
		ThomletID,
		/// <summary>
		/// UTCTime is 47. Inserting a member above it shifts every later value.
		/// </summary>
		UTCTime,
	}
}
