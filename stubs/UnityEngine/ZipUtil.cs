// Stands in for the ZipUtil plug-in (native unzip): a plain stand-in over System.IO.Compression.
using System.IO.Compression;

public class ZipUtil {
	/// <summary>Extracts every entry of zipPath into folder, overwriting existing files.</summary>
	public static void Unzip(string zipPath, string folder) { ZipFile.ExtractToDirectory(zipPath, folder, true); }
}
