/*
 * Maps GAM error codes to message texts. The security procedures fill each error's message from
 * its code through getDescription. Texts with %1 and %2 hold placeholders that this class does not
 * fill in.
 */
using System.Collections.Generic;
using GeneXus.Application;
namespace GeneXus.Programs.genexussecuritycommon
{
	public class gxdomaingamerrormessages
	{
		/// <summary>
		/// The codes are sparse. A code that is not listed has no text.
		/// </summary>
		private static Dictionary<long,string> domain = new Dictionary<long,string>( ) {
			{ 3 , "The authentication type is not valid." },
			{ 10 , "The repository was not found." },
			{ 11 , "The connection name is not valid." },
			{ 12 , "The login state was not found." },
			{ 13 , "The OAuth protocol is not enabled in the repository." },
			{ 15 , "The redirect URI is not a callback URL of the application." },
			{ 16 , "The user was not found." },
			{ 17 , "The user is not active." },
			{ 18 , "The user is blocked." },
			{ 19 , "The user belongs to another namespace." },
			{ 20 , "The user has been deleted." },
			{ 21 , "The session token is not valid." },
			{ 22 , "The authorization scheme is not supported." },
			{ 39 , "The application was not found." },
			{ 88 , "The request parameters are not valid." },
			{ 89 , "The login state is not valid." },
			{ 90 , "The authentication could not be completed." },
			{ 93 , "The login state names an unknown provider." },
			{ 96 , "The OAuth verifier is missing." },
			{ 111 , "The application has been revoked." },
			{ 118 , "The anonymous user cannot log in." },
			{ 131 , "Sign-in through %1 failed: %2" },
			{ 139 , "The user cancelled the authorization." },
			{ 205 , "%1 did not authorize the sign-in: %2" },
			{ 230 , "The application does not allow remote authentication." },
			{ 231 , "The encrypted parameters are not valid." },
			{ 240 , "The authentication type %1 does not exist in the repository." },
			{ 273 , "The remote server %1 refused the sign-in: %2" },
			{ 275 , "No remote server key is set for the authentication type." },
			{ 283 , "%1 returned an error: %2" },
			{ 297 , "%1 did not complete the sign-in: %2" },
		};

		public static string getDescription( IGxContext context ,
		                                     long key )
		{
			string value;
			// A known code's text goes through the context's GetMessage with an empty language, so
			// the text serves as the message id. An unknown code gives an empty string, not an
			// exception. For example, 21 gives the invalid-token text and 14 gives an empty
			// string.
			return domain.TryGetValue( key, out value) ? context.GetMessage( value, "") : "";
		}

	}

}
