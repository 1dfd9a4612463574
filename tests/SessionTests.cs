/*
 * Exercises the session side of the security API against records kept in storage through gamdata.
 * Logins create sessions, and the end-by-token routine ends only the sessions it matches. A grant
 * with unique access per user ends that user's earlier session. Event subscriptions are invoked
 * through a class looked up by name. Each test makes fresh random user guids, so records left in
 * storage by other tests do not match. Status reads the stored record directly while Check goes
 * through the API's token check, so tests compare both views.
 */
using GeneXus.Application;
using GeneXus.Security.API;
using GeneXus.Utils;
using Xunit;

public class SessionTests
{
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own context and web session;
	/// Login writes the session token into that web session.
	/// </summary>
	readonly GxContext context = new GxContext( );
	readonly SdtCacheRepository repo = new SdtCacheRepository( );

	/// <summary>
	/// Loads the stored repository into repo before any test body runs, so every API call below
	/// sees the same repository settings.
	/// </summary>
	public SessionTests( ) => gamdata.Read( "Repository", Gam.Repository, repo );

	/// <summary>
	/// Logs in to application 1 with the given user guid and optional external token, fails the
	/// test on any error, and returns the created session.
	/// </summary>
	SdtSessionSDT Login( string user, string externalToken = "" )
	{
		var par = new SdtAPISessionParSDT { gxTpr_Mode = "LOGIN", gxTpr_Applicationid = 1, gxTpr_Externaltoken = externalToken };
		par.gxTpr_User.gxTpr_Guid = user;
		var session = new SdtSessionSDT( );
		new gamsessionapi( context ).execute( repo, par, ref session, out GXBaseCollection<SdtErrorSDT> errors );
		Assert.Equal( 0, errors.Count );
		return session;
	}

	/// <summary>
	/// Reads the stored session record by token without the API, so it still shows the status after
	/// the session has ended.
	/// </summary>
	static string Status( string token )
	{
		var session = new SdtSessionSDT( );
		gamdata.Read( "Session", token, session );
		return session.gxTpr_Status;
	}

	/// <summary>
	/// Runs the token check and returns 0 when it passes, otherwise the code of the first error,
	/// read as Item(1).
	/// </summary>
	long Check( string token )
	{
		var session = new SdtSessionSDT( );
		new gamsessionapi( context ).execute( repo, new SdtAPISessionParSDT { gxTpr_Mode = "CHKGIVTOKEN", gxTpr_Accesstoken = token }, ref session, out GXBaseCollection<SdtErrorSDT> errors );
		return errors.Count == 0 ? 0 : errors.Item( 1 ).gxTpr_Code;
	}

	[Fact]
	public void LoginStoresAnActiveSessionWhoseTokenIsInTheWebSession( )
	{
		string user = Guid.NewGuid( ).ToString( );
		var session = Login( user );
		Assert.Equal( session.gxTpr_Token, context.GetSession( ).Get( "GAMSession" ) );
		var stored = new SdtSessionSDT( );
		Assert.True( gamdata.Read( "Session", session.gxTpr_Token, stored ) );
		Assert.Equal( ("A", user, 1L), (stored.gxTpr_Status, stored.gxTpr_User.gxTpr_Guid, stored.gxTpr_Repositoryid) );
		Assert.Equal( 0, Check( session.gxTpr_Token ) );
	}

	[Fact]
	public void EndingByTokenOrExternalTokenEndsOnlyThatSessionAndCheckRefusesIt( )
	{
		string user = Guid.NewGuid( ).ToString( ), external = Guid.NewGuid( ).ToString( );
		var byToken = Login( user );
		var byExternal = Login( user, external );
		var other = Login( user );
		// A user guid that differs from the session's user leaves the session at status "A", as
		// the next assert shows.
		new gamendsessionsbytoken( context ).execute( repo, repo.gxTpr_Id, byToken.gxTpr_Token, "*", Guid.NewGuid( ).ToString( ), "E", DateTime.Now, false );
		Assert.Equal( "A", Status( byToken.gxTpr_Token ) );
		// With an empty user guid the token alone selects the session; the next call matches by
		// external token with the last flag set, and the call under repository id 99 leaves other
		// untouched.
		new gamendsessionsbytoken( context ).execute( repo, repo.gxTpr_Id, byToken.gxTpr_Token, "*", "", "E", DateTime.Now, false );
		new gamendsessionsbytoken( context ).execute( repo, repo.gxTpr_Id, external, "*", user, "E", DateTime.Now, true );
		new gamendsessionsbytoken( context ).execute( repo, 99, other.gxTpr_Token, "*", "", "E", DateTime.Now, false );
		Assert.Equal( ("E", "E", "A"), (Status( byToken.gxTpr_Token ), Status( byExternal.gxTpr_Token ), Status( other.gxTpr_Token )) );
		// An ended token and a token never stored both fail the check with code 21.
		Assert.Equal( 21, Check( byToken.gxTpr_Token ) );
		Assert.Equal( 21, Check( "unknown" ) );
	}

	[Theory]
	[InlineData( true, "E" )]
	[InlineData( false, "A" )]
	public void GrantWithUniqueAccessEndsTheUsersEarlierSession( bool unique, string earlierStatus )
	{
		new gamgetsecuritypolicy( context ).execute( repo, "", out SdtSecurityPolicySDT policy, out _ );
		var par = new SdtValidCreateGrantAccessParSDT { gxTpr_Applicationid = 1, gxTpr_Appcliaccessuniquebyuser = unique, gxTpr_Sessiontype = 3, gxTpr_Deviceid = "device" };
		par.gxTpr_User.gxTpr_Guid = Guid.NewGuid( ).ToString( );
		var earlier = new SdtSessionSDT( );
		// Both grants reuse par, so they share the user, the device and session type 3; the first
		// session is the earlier one that the second grant may end.
		new gamvalidcreategrantaccess( context ).execute( repo, policy, ref par, ref earlier, out bool ok, out _ );
		var session = new SdtSessionSDT( );
		new gamvalidcreategrantaccess( context ).execute( repo, policy, ref par, ref session, out ok, out _ );
		Assert.True( ok );
		Assert.Equal( (earlierStatus, "A"), (Status( earlier.gxTpr_Token ), Status( session.gxTpr_Token )) );
		// The new session lasts 3600 seconds from its start, within a tolerance of one second.
		Assert.Equal( 3600, ( session.gxTpr_Expires - session.gxTpr_Startdate ).TotalSeconds, 1.0 );
		Assert.Equal( ("device", (short)3), (session.gxTpr_Deviceid, session.gxTpr_Type) );
	}

	[Fact]
	public void PendingRemoteRequestIsKeptByItsState( )
	{
		// Stores a pending remote request under state S1; a later get with the unknown state S2
		// leaves applicationid at 0.
		var set = new SdtLoginGAMRemoteSDT { gxTpr_State = "S1", gxTpr_Applicationid = 1 };
		new gamwebsessiongamremoteapi( context ).execute( "set", ref set );
		var got = new SdtLoginGAMRemoteSDT { gxTpr_State = "S1" };
		var none = new SdtLoginGAMRemoteSDT { gxTpr_State = "S2" };
		new gamwebsessiongamremoteapi( context ).execute( "get", ref got );
		new gamwebsessiongamremoteapi( context ).execute( "get", ref none );
		Assert.Equal( (1L, 0L), (got.gxTpr_Applicationid, none.gxTpr_Applicationid) );
	}

	[Fact]
	public void SubscribersGetTheEventJsonAndLoginFailedErrorsReplaceTheErrors( )
	{
		var subscribed = new SdtCacheRepository( );
		foreach ( string e in new[] { "user-loginfailed", "user-insert" } )
			subscribed.gxTpr_Eventsubscriptions.Add( new SdtCacheRepository_Eventsubscription { gxTpr_Event = e, gxTpr_Classname = typeof( Subscriber ).FullName }, 0 );
		// Error 16 goes in, and the subscriber's fixed reply with code 7 comes back as the
		// replacement list.
		var errors = new GXBaseCollection<SdtErrorSDT>( );
		errors.Add( new SdtErrorSDT { gxTpr_Code = 16 }, 0 );
		new gamexecuteeventrepositoryloginfailed( context ).execute( subscribed, "", new SdtLoginTmpParSDT( ), new SdtSessionSDT( ), errors, out var replaced );
		Assert.Contains( "\"Code\":16", Subscriber.Input );
		Assert.Equal( 7, replaced.Item( 1 ).gxTpr_Code );
		// Run against the repository loaded from storage instead of subscribed, the replacement
		// list comes back empty.
		new gamexecuteeventrepositoryloginfailed( context ).execute( repo, "", new SdtLoginTmpParSDT( ), new SdtSessionSDT( ), errors, out replaced );
		Assert.Equal( 0, replaced.Count );

		var user = new SdtUserSDT { gxTpr_Guid = Guid.NewGuid( ).ToString( ) };
		new gamauthenticationuserexecuteevents( context ).execute( subscribed, user, new SdtGAMAuthenticationUserExecuteEventsSDT { gxTpr_Event = "user-insert" } );
		Assert.Contains( user.gxTpr_Guid, Subscriber.Input );

		// Pointing the first subscription at a class name that does not resolve makes the runner
		// report ok as false.
		subscribed.gxTpr_Eventsubscriptions.Item( 1 ).gxTpr_Classname = "No.Such.Subscriber";
		new executeeventsubscriptions( context ).execute( subscribed, new SdtExecuteEventSubscriptions_IN { gxTpr_Event = "user-loginfailed" }, out _, out bool ok );
		Assert.False( ok );
	}
}

/// <summary>
/// Looked up by its full type name, built with a context, and called through execute with the event
/// JSON.
/// </summary>
public class Subscriber
{
	/// <summary>
	/// Static, so it keeps the last input across every test in the process.
	/// </summary>
	public static string Input = "";

	public Subscriber( IGxContext context ) { }

	public void execute( string input_json, out string output_json )
	{
		Input = input_json;
		// Fixed reply: one error with code 7, which replaces the login-failed errors.
		output_json = "[{\"Code\":7,\"Message\":\"refused\"}]";
	}
}
