// Stand-in for the runtime library: the base class of generated procedures.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using GeneXus.Application;

namespace GeneXus.Procedure
{
	public abstract class GXProcedure
	{
		protected IGxContext context;
		protected bool IsMain;
		public virtual void initialize( ) { }
		public virtual void cleanup( ) { }
		protected void Submit( Action<object> work , object state ) => Task.Run( ( ) => work( state ) );
		protected void CallWebObject( string url ) => context.HttpContext.Response.Redirect( url );
		protected string formatLink( string url ) => url;
		protected void ExitApp( ) { }
		protected string Decrypt64( string value , string key )
		{
			try
			{
				byte[] k = Convert.FromHexString( key );
				if ( k.Length != 16 ) return "";
				using Aes a = Aes.Create( );
				a.Key = k;
				return Encoding.UTF8.GetString( a.DecryptEcb( Convert.FromBase64String( value ) , PaddingMode.PKCS7 ) );
			}
			catch ( Exception ) { return ""; }
		}
	}
}
