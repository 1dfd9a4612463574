// The example host: does the web runtime's part, serving the procedure with a web session.
using GeneXus.Application;
using GeneXus.Security.API;

var builder = WebApplication.CreateBuilder( args );
builder.Services.AddDistributedMemoryCache( );
builder.Services.AddSession( );
var app = builder.Build( );
app.UseSession( );
app.Map( "/gamexternalauthenticationinput.aspx", async ( HttpContext http ) =>
{
	if ( http.Request.HasFormContentType )
		await http.Request.ReadFormAsync( );
	// The web runtime hands a web procedure the raw query string as its parameter.
	new gamexternalauthenticationinput( new GxContext( http ) ).execute( http.Request.QueryString.Value.TrimStart( '?' ) );
} );
app.Run( );
