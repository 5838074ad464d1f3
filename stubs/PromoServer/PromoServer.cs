// Stand-in of the promotion server (not the server itself): serves a folder laid out as the
// promotion URLs are (content/CrossPromotionUnity/Android/...), each file as it is and 404 for a
// missing one. The game reaches it as its HTTP proxy, so the fixed URLs in src/ stay as they are.
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class PromoServer
{
	/// <summary>Serves the folder at the address (port 0 takes a free one); app.Urls tells where.</summary>
	public static WebApplication Start(string folder, string url)
	{
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
		builder.WebHost.UseUrls(url);
		builder.Logging.ClearProviders();
		WebApplication app = builder.Build();
		app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.GetFullPath(folder)), ServeUnknownFileTypes = true });
		app.Start();
		return app;
	}

	static void Main(string[] args)
	{
		WebApplication app = Start(args.Length > 0 ? args[0] : "promo", args.Length > 1 ? args[1] : "http://127.0.0.1:8080");
		System.Console.WriteLine("Promotion server at " + string.Join(", ", app.Urls));
		app.WaitForShutdown();
	}
}
