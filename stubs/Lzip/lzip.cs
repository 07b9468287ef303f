// Stand-in for the lzip zip plug-in: decompress_File unpacks a zip archive (a file, or the bytes given) into a folder through System.IO.Compression.
using System.IO;
using System.IO.Compression;

public class lzip
{
	public static int decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer, int[] proc)
	{
		try
		{
			using (Stream stream = FileBuffer != null ? (Stream)new MemoryStream(FileBuffer) : File.OpenRead(zipArchive))
			using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read))
			{
				Directory.CreateDirectory(outPath);
				foreach (ZipArchiveEntry entry in archive.Entries)
				{
					string path = Path.GetFullPath(Path.Combine(outPath, entry.FullName));
					if (entry.Name.Length == 0)
					{
						Directory.CreateDirectory(path);
						continue;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					entry.ExtractToFile(path, true);
					if (progress != null && progress.Length > 0)
						progress[0]++;
					if (proc != null && proc.Length > 0)
						proc[0] += (int)entry.Length;
				}
			}
			return 1;
		}
		catch (IOException)
		{
			return -1;
		}
		catch (InvalidDataException)
		{
			return -2;
		}
	}
}
