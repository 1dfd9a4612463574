/*
 * Drives the external-login user flow through the security API and checks what lands in storage
 * under Gam.Data, one JSON file per record. Login runs a search by external id or email, then an
 * insert or update. It returns the new or found guid, the event name and the data-completeness
 * flags. Every test uses fresh random ids and emails so earlier records do not collide. The last
 * test writes a user straight to storage to check the user-data filters.
 */
using GeneXus.Application;
using GeneXus.Security.API;
using GeneXus.Utils;
using Xunit;

public class UserTests
{
	/// <summary>
	/// Reads the repository from storage on each call, so every Login works on its own copy.
	/// </summary>
	static SdtCacheRepository Repo( )
	{
		var repo = new SdtCacheRepository( );
		gamdata.Read( "Repository", Gam.Repository, repo );
		return repo;
	}

	// A login as S151 runs it: search by external id or email, then insert or update.
	static (string guid, string evt, bool complete, bool required) Login( string externalId, string email )
	{
		var context = new GxContext( );
		var repo = Repo( );
		var user = new SdtUserSDT { gxTpr_Externalid = externalId, gxTpr_Email = email };
		string name = "google";
		// name is passed both by value and by ref; whatever the search leaves in it becomes the
		// user's authentication type name below.
		new gamsearchuserbyexternalidemail( context ).execute( repo, ref user, "Google", name, false, ref name, out string guid, out bool exist, out var errors );
		user.gxTpr_Namespace = repo.gxTpr_Namespace;
		user.gxTpr_Authenticationtypename = name;
		user.gxTpr_Isactive = true;
		var required = new SdtValidRequiredDataParSDT( );
		// exist from the search selects insert or update; events names which one ran, and required
		// reports which required data was missing.
		new gamupdateorcreateuseringam( context ).execute( repo, true, "", exist, false, null, false, name, null, ref required, ref guid, ref user, out bool ok, out bool complete, out var events, out errors );
		Assert.True( ok );
		Assert.Equal( guid, user.gxTpr_Guid );
		return (guid, events.gxTpr_Event, complete, required.gxTpr_Requiredemail);
	}

	static string Id( ) => Guid.NewGuid( ).ToString( );

	/// <summary>
	/// Records sit at Gam.Data/kind/key.json, so a file check is enough to show a write happened.
	/// </summary>
	static bool Exists( string kind, string key ) => File.Exists( Path.Combine( Gam.Data, kind, key + ".json" ) );

	[Fact]
	public void FirstLoginCreatesUserLinkAndRoleSecondUpdatesIt( )
	{
		string ext = Id( );
		var first = Login( ext, ext + "@mail.test" );
		Assert.Equal( ("user-insert", true), (first.evt, first.complete) );
		// Besides the user, the insert writes a user-repository link keyed guid-1 and a role
		// membership keyed guid-2.
		Assert.True( Exists( "UserRepository", first.guid + "-1" ) && Exists( "UserMemRole", first.guid + "-2" ) );
		// No email this time: the stored one stays, so the required email is still there.
		var second = Login( ext, "" );
		Assert.Equal( (first.guid, "user-update", true), (second.guid, second.evt, second.complete) );
		// Exactly one stored user file mentions the external id, so the second login did not
		// create a duplicate.
		Assert.Single( Directory.GetFiles( Path.Combine( Gam.Data, "User" ) ), f => File.ReadAllText( f ).Contains( ext ) );
		var stored = new SdtUserSDT( );
		gamdata.Read( "User", first.guid, stored );
		// The stored name equals the email from the first login.
		Assert.Equal( (ext + "@mail.test", ext + "@mail.test"), (stored.gxTpr_Email, stored.gxTpr_Name) );
	}

	[Fact]
	public void UserIsFoundByEmailWhenExternalIdDiffers( )
	{
		string email = Id( ) + "@mail.test";
		var first = Login( Id( ), email );
		// A new external id with an already stored email still finds the first user and updates
		// it.
		var second = Login( Id( ), email );
		Assert.Equal( (first.guid, "user-update"), (second.guid, second.evt) );
	}

	[Fact]
	public void MissingRequiredEmailAsksForDataCompleteButStoresUser( )
	{
		// complete is false and the required email flag is true, yet the user file is still
		// written.
		var login = Login( Id( ), "" );
		Assert.Equal( ("user-insert", false, true), (login.evt, login.complete, login.required) );
		Assert.True( Exists( "User", login.guid ) );
	}

	[Theory]
	[InlineData( false, true, 0 )]
	[InlineData( true, true, 18 )]
	[InlineData( false, false, 17 )]
	public void GetUserDataRefusesBlockedOrInactiveUser( bool blocked, bool active, long code )
	{
		var user = new SdtUserSDT { gxTpr_Guid = Id( ), gxTpr_Namespace = "Security", gxTpr_Isblocked = blocked, gxTpr_Isactive = active };
		gamdata.Write( "User", user.gxTpr_Guid, user );
		// The filters the caller passes.
		var valid = new SdtGAMGetUserDataValid_SDT { gxTpr_Isdeleted = true, gxTpr_Isactive = true, gxTpr_Isblocked = false, gxTpr_Issamenamespace = true };
		var got = new SdtUserSDT( );
		// A blocked user fails with 18 and an inactive one with 17; on failure got keeps an empty
		// guid.
		new gamgetuserdata( new GxContext( ) ).execute( Repo( ), user.gxTpr_Guid, valid, ref got, out GXBaseCollection<SdtErrorSDT> errors );
		Assert.Equal( code, errors.Count == 0 ? 0 : errors.Item( 1 ).gxTpr_Code );
		Assert.Equal( code == 0 ? user.gxTpr_Guid : "", got.gxTpr_Guid );
	}
}
