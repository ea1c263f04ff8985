/*
 * Event codes that callers pass as the Enum eventCode to the Log and PersistenceCheck methods of
 * LogContextHelper. Members have no explicit values, so the compiler numbers them from 0 in
 * declaration order. Inserting, removing or reordering a member therefore changes the number of
 * every member after it.
 */
using System;

namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// Summary description for CoreEvent.
	/// </summary>
	public enum CoreEvent
	{
		/// <summary>
		/// EncodedLogLinkInfo is 0.
		/// </summary>
		EncodedLogLinkInfo,
		DecodedLogLinkInfo,
		Exception,
		Message,
		NullEvent,			
		/// <summary>
		/// Most groups open with a bare prefix member, here AccountMgmt with the value 5, followed
		/// by its more specific events.
		/// </summary>
		AccountMgmt,
		AccountMgmtCreateUser,	
		AccountMgmtDeleteUser,	
		AccountMgmtEnableUser,
		AccountMgmtDisableUser,
		AccountMgmtSetUserProperty,
		ApplicationInitialization,
		ApplicationTerminationAbnormal,
		ApplicationTerminationNormal,
		Authentication,			
		AuthenticationRehydration,		
		AuthenticationValidateSession,	
		AuthenticationGetSession,		
		AuthenticationGetSubSession,		
		AuthenticationCreateSession,		
		AuthenticationCreateSubSession,	
		AuthenticationLogout,		
		AuthenticationBadUsername,		
		AuthenticationBadPassword,		
		AuthenticationSuccess,
		AuthenticationLoginSuccess,
		AuthenticationLoginDenied,
		AuthenticationTimeout,	
		AuthenticationMultipleLoginPrevention,
		AuthenticationInvalidSession,	
		AuthenthenticationExpiredSession,
		Connectivity,			
		ConnectivityTimeout,		
		ConnectivityExceededMax,	
		DataAccess,
		DataAccessUserSettings,	
		DataAccessUserSSO,		
		DataAccessThomletCatalog,
		DataAccessStreamingData,
		DataAccessTimeout,
		DataAccessSymbology,		
		DataAccessAudit,			
		Entitlements,
		EntitlementsDelete,
		EntitlementsAssign,
		EntitlementsModify,
		EntitlementsFeature,
		EntitlementsService,
		EntitlementsTimeout,
		Password,		
		PasswordSet,	
		PasswordReset,
		Security,
		SecurityAuthentication,	
		SecurityAuthorization,	
		SecurityAbuseOfSystem,	
		SecurityPriviledgedUse,	
		SecurityAudit,			
		SLA,			
		System,			
		SystemInitialization,	
		/// <summary>
		/// SystemFailure is 61. Members appended after it leave all existing values unchanged.
		/// </summary>
		SystemFailure,		
	}
}
