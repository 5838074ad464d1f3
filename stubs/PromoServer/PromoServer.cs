// Stand-in of the promotion server (not the server itself): serves a folder laid out as the
// promotion URLs are (content/CrossPromotionUnity/Android/...), each file as it is and 404 for a
// missing one, over HTTPS only. The game reaches it as its proxy: each CONNECT is answered here and
// the tunnel speaks TLS with a self-signed certificate for promo.example, made at each start, so
// the fixed URLs in src/ stay as they are.
using System;
using System.Buffers;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class PromoServer
{
	/// <summary>The server's certificate; a client trusts it to reach the server.</summary>
	public static readonly X509Certificate2 Certificate = CreateCertificate();

	static X509Certificate2 CreateCertificate()
	{
		using RSA key = RSA.Create(2048);
		CertificateRequest request = new CertificateRequest("CN=promo.example", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
		names.AddDnsName("promo.example");
		request.CertificateExtensions.Add(names.Build());
		return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
	}

	/// <summary>Serves the folder at the address (port 0 takes a free one); app.Urls tells where.</summary>
	public static WebApplication Start(string folder, string url)
	{
		Uri address = new Uri(url);
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
		builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Parse(address.Host), address.Port, listen =>
		{
			listen.Use(next => async connection =>
			{
				if (await AcceptConnect(connection))
					await next(connection);
			});
			listen.UseHttps(Certificate);
		}));
		builder.Logging.ClearProviders();
		WebApplication app = builder.Build();
		app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.GetFullPath(folder)), ServeUnknownFileTypes = true });
		app.Start();
		return app;
	}

	/// <summary>Reads a proxy's CONNECT request and answers that the tunnel is open; false for anything else.</summary>
	static async Task<bool> AcceptConnect(ConnectionContext connection)
	{
		while (true)
		{
			var read = await connection.Transport.Input.ReadAsync();
			string head = Encoding.ASCII.GetString(read.Buffer.ToArray());
			int end = head.IndexOf("\r\n\r\n");
			if (end >= 0)
			{
				connection.Transport.Input.AdvanceTo(read.Buffer.GetPosition(end + 4));
				if (!head.StartsWith("CONNECT "))
					return false;
				await connection.Transport.Output.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
				return true;
			}
			connection.Transport.Input.AdvanceTo(read.Buffer.Start, read.Buffer.End);
			if (read.IsCompleted)
				return false;
		}
	}

	static void Main(string[] args)
	{
		WebApplication app = Start(args.Length > 0 ? args[0] : "promo", args.Length > 1 ? args[1] : "http://127.0.0.1:8080");
		string certificateFile = args.Length > 2 ? args[2] : "promo.crt";
		File.WriteAllText(certificateFile, Certificate.ExportCertificatePem());
		Console.WriteLine("Promotion server at " + string.Join(", ", app.Urls) + "; its certificate is in " + Path.GetFullPath(certificateFile));
		app.WaitForShutdown();
	}
}
