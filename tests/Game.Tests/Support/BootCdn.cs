using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace Game.Tests
{
	/// <summary>
	/// A file host on this machine for the CDN addresses the web API hands out (master data, asset
	/// bundle lists): GET of a path set with Serve answers its bytes, any other path 404. Hits
	/// counts the requests of each path.
	/// </summary>
	public sealed class BootCdn : LocalHttpServer
	{
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		readonly Dictionary<string, int> hits = new Dictionary<string, int>();

		public string Serve(string path, byte[] content)
		{
			lock (files)
				files[path] = content;
			return Address + path;
		}

		public int Hits(string path)
		{
			lock (hits)
			{
				int count;
				return hits.TryGetValue(path, out count) ? count : 0;
			}
		}

		/// <summary>A master data archive: a zip of "&lt;Table&gt;.csv" files.</summary>
		public static byte[] MasterData(params string[] nameThenCsv)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
				{
					for (int i = 0; i < nameThenCsv.Length; i += 2)
					{
						using (StreamWriter writer = new StreamWriter(zip.CreateEntry(nameThenCsv[i] + ".csv").Open(), new UTF8Encoding(false)))
							writer.Write(nameThenCsv[i + 1]);
					}
				}
				return stream.ToArray();
			}
		}

		protected override void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.TrimStart('/');
			lock (hits)
			{
				int count;
				hits.TryGetValue(path, out count);
				hits[path] = count + 1;
			}
			byte[] content;
			lock (files)
				files.TryGetValue(path, out content);
			if (content == null)
				context.Response.StatusCode = 404;
			else
				context.Response.OutputStream.Write(content, 0, content.Length);
		}
	}
}
