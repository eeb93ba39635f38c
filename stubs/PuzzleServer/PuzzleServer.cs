// Stand-in for the game's web server (its two hosts): the puzzle of the day, the editor's upload,
// share codes and downloads by share code, on an HttpListener at 127.0.0.1, answering the addresses
// the scripts ask for (their scripts by name, their files by the path under POTD/ and
// User Submit/download/). What it serves is what was uploaded or put in its folder:
//   <folder>/POTD/YYYY/MM/potd-YYYYMMDD.txt         the puzzle of each day
//   <folder>/User Submit/<file>                     submissions (uploadTest.php)
//   <folder>/User Submit/download/<code>/<file>     shared puzzles, one folder per share code
// Start: dotnet run --project stubs/PuzzleServer -- <port> <folder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

public class PuzzleServer
{
	readonly HttpListener listener = new HttpListener();
	readonly string folder;

	public static void Main(string[] args)
	{
		if (args.Length != 2) {
			Console.WriteLine("usage: PuzzleServer <port> <folder>");
			return;
		}
		PuzzleServer server = new PuzzleServer(int.Parse(args[0]), args[1]);
		Console.WriteLine("puzzle server on http://127.0.0.1:" + args[0] + " serving " + Path.GetFullPath(args[1]));
		server.Serve();
	}

	public PuzzleServer(int port, string folder)
	{
		this.folder = folder;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
	}

	// answers requests, one at a time, until Stop
	public void Serve()
	{
		while (true) {
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
			using (HttpListenerResponse response = context.Response) {
				try { Answer(context.Request, response); }
				catch (Exception e) { Console.WriteLine(e); response.StatusCode = 500; }
			}
		}
	}

	public void Stop()
	{
		listener.Close();
	}

	void Answer(HttpListenerRequest request, HttpListenerResponse response)
	{
		string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
		Console.WriteLine(request.HttpMethod + " " + path);
		Dictionary<string, string> fields = new Dictionary<string, string>();
		Dictionary<string, Tuple<string, byte[]>> files = new Dictionary<string, Tuple<string, byte[]>>();
		if (request.HasEntityBody) ReadForm(request, fields, files);
		string downloads = Path.Combine(folder, "User Submit", "download");

		// the scripts, by name
		switch (path.Substring(path.LastIndexOf('/') + 1)) {
		case "cw_potdCheck.php":						// the puzzle-of-the-day server is up
			Send(response, "");
			return;
		case "folderCreate.php": {						// FOLDER: a new share code's folder
			string code = Path.Combine(downloads, fields["FOLDER"]);
			if (Directory.Exists(code)) {
				Send(response, "failed");
				return;
			}
			Directory.CreateDirectory(code);
			Send(response, "success");
			return;
		}
		case "shareFile.php":							// userfile into the folder of share code `destination`
			Store(files["userfile"], Path.Combine(downloads, fields["destination"]));
			Send(response, "success");
			return;
		case "uploadTest.php":							// userfile: a submission
			Store(files["userfile"], Path.Combine(folder, "User Submit"));
			Send(response, "success");
			return;
		case "getPuzzleName.php": {						// FOLDER: the name of the file shared under that code
			string code = Path.Combine(downloads, fields.GetValueOrDefault("FOLDER", ""));
			string file = Directory.Exists(code) ? Directory.GetFiles(code).OrderBy(f => f).FirstOrDefault() : null;
			Send(response, file == null ? "failed" : Path.GetFileName(file));
			return;
		}
		}

		// files: the day's puzzle (.../POTD/YYYY/MM/<file>) and the shared ones (.../User Submit/download/<code>/<file>)
		foreach (string kept in new[] { "/POTD/", "/User Submit/download/" }) {
			int at = path.IndexOf(kept);
			string stored = at < 0 ? null : Path.Combine(folder, path.Substring(at + 1));
			if (stored != null && File.Exists(stored)) {
				byte[] bytes = File.ReadAllBytes(stored);
				response.ContentType = "text/plain";
				response.OutputStream.Write(bytes, 0, bytes.Length);
				return;
			}
		}
		response.StatusCode = 404;
		Send(response, "Not Found");
	}

	static void Send(HttpListenerResponse response, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		response.ContentType = "text/plain";
		response.OutputStream.Write(bytes, 0, bytes.Length);
	}

	static void Store(Tuple<string, byte[]> file, string into)
	{
		Directory.CreateDirectory(into);
		File.WriteAllBytes(Path.Combine(into, Path.GetFileName(file.Item1)), file.Item2);
	}

	// the fields of a form-urlencoded or multipart body; multipart files by field name: (file name, bytes)
	static void ReadForm(HttpListenerRequest request, Dictionary<string, string> fields, Dictionary<string, Tuple<string, byte[]>> files)
	{
		MediaTypeHeaderValue type = MediaTypeHeaderValue.Parse(request.ContentType ?? "text/plain");
		if (type.MediaType.Value == "application/x-www-form-urlencoded") {
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			var form = HttpUtility.ParseQueryString(body);
			foreach (string key in form.AllKeys) fields[key] = form[key];
			return;
		}
		if (type.MediaType.Value != "multipart/form-data") return;
		MultipartReader reader = new MultipartReader(HeaderUtilities.RemoveQuotes(type.Boundary).Value, request.InputStream);
		MultipartSection section;
		while ((section = reader.ReadNextSectionAsync().Result) != null) {
			ContentDispositionHeaderValue disposition = section.GetContentDispositionHeader();
			string name = HeaderUtilities.RemoveQuotes(disposition.Name).Value;
			MemoryStream bytes = new MemoryStream();
			section.Body.CopyTo(bytes);
			if (disposition.IsFileDisposition()) files[name] = Tuple.Create(HeaderUtilities.RemoveQuotes(disposition.FileName).Value, bytes.ToArray());
			else fields[name] = Encoding.UTF8.GetString(bytes.ToArray());
		}
	}
}
