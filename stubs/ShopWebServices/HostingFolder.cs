// Stand-in for the shop's server side of the data exchange: the shop's hosting folder. Paths the
// client sends are written the Windows way (backslashes, any case, ".." segments); they are
// resolved here inside the hosting folder, never outside it. Also packs and unpacks the zip
// parts the exchange moves (name0, name1, ...).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace ShopWebServices
{
	sealed class HostingFolder
	{
		public readonly string Root;

		public HostingFolder(string root)
		{
			Root = Path.GetFullPath(root);
			Directory.CreateDirectory(Path.Combine(Root, "inshop"));
			Directory.CreateDirectory(Path.Combine(Root, "Inshop_Data", "in"));
			Directory.CreateDirectory(Path.Combine(Root, "Inshop_Data", "out"));
			Directory.CreateDirectory(Path.Combine(Root, "Inshop_Data", "store"));
		}

		/// <summary>The web application's folder; paths of the web services are relative to it.</summary>
		public string App { get { return Path.Combine(Root, "inshop"); } }

		public string DataIn(string exchangeId) { return Resolve(App, @"..\Inshop_Data\in\" + SafeName(exchangeId)); }
		public string DataOut(string exchangeId) { return Resolve(App, @"..\Inshop_Data\out\" + SafeName(exchangeId)); }
		/// <summary>Where the imports keep the shop's data: one file per exchange table.</summary>
		public string Store(string tableName) { return Resolve(App, @"..\Inshop_Data\store\" + SafeName(tableName) + ".xml"); }

		/// <summary>
		/// Resolves a path relative to baseDir (or to the root when it starts with a separator). Each
		/// part matches an existing entry in any case. Throws when the path leaves the hosting folder.
		/// </summary>
		public string Resolve(string baseDir, string path)
		{
			path = path ?? string.Empty;
			string current = path.StartsWith("/") || path.StartsWith("\\") ? Root : Path.GetFullPath(baseDir);
			foreach (string part in path.Split('/', '\\'))
			{
				if (part.Length == 0 || part == ".")
					continue;
				if (part == "..")
				{
					if (string.Equals(current, Root, StringComparison.Ordinal))
						throw new UnauthorizedAccessException("Path leaves the shop's folder: " + path);
					current = Path.GetDirectoryName(current);
					continue;
				}
				string next = Path.Combine(current, part);
				if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(current))
				{
					string match = Directory.EnumerateFileSystemEntries(current).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
					if (match != null)
						next = match;
				}
				current = next;
			}
			if (!(current + Path.DirectorySeparatorChar).StartsWith(Root + Path.DirectorySeparatorChar, StringComparison.Ordinal))
				throw new UnauthorizedAccessException("Path leaves the shop's folder: " + path);
			return current;
		}

		/// <summary>The path as the FTP client sees it: relative to the root, with slashes.</summary>
		public string ToVirtual(string fullPath)
		{
			string relative = Path.GetRelativePath(Root, fullPath).Replace('\\', '/');
			return relative == "." ? "/" : "/" + relative;
		}

		static string SafeName(string name)
		{
			if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '/', '\\' }) >= 0 || name.Contains(".."))
				throw new ArgumentException("Invalid name: " + name);
			return name;
		}

		/// <summary>
		/// Unpacks every zip part in sourceDir into targetDir; entry names may use either separator.
		/// Returns the number of files written.
		/// </summary>
		public int UnpackParts(string sourceDir, string targetDir)
		{
			if (!Directory.Exists(sourceDir))
				throw new DirectoryNotFoundException("No uploaded data in " + ToVirtual(sourceDir));
			string[] parts = Directory.GetFiles(sourceDir).OrderBy(f => f, StringComparer.Ordinal).ToArray();
			if (parts.Length == 0)
				throw new FileNotFoundException("No uploaded data in " + ToVirtual(sourceDir));
			int count = 0;
			Directory.CreateDirectory(targetDir);
			foreach (string part in parts)
			{
				using (ZipArchive zip = ZipFile.OpenRead(part))
				{
					foreach (ZipArchiveEntry entry in zip.Entries)
					{
						string name = entry.FullName.Replace('\\', '/');
						if (name.EndsWith("/"))
							continue;
						if (name.StartsWith("/") || name.Split('/').Any(p => p.Trim() == ".."))
							throw new InvalidDataException("Zip entry points outside the target folder: " + entry.FullName);
						string file = Resolve(targetDir, name);
						Directory.CreateDirectory(Path.GetDirectoryName(file));
						entry.ExtractToFile(file, true);
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Packs the given files (full paths under baseDir) into zipFile + "0", with names relative to
		/// baseDir. Returns the number of files packed.
		/// </summary>
		public int Pack(IEnumerable<string> files, string baseDir, string zipFile)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(zipFile));
			foreach (string old in Directory.GetFiles(Path.GetDirectoryName(zipFile), Path.GetFileName(zipFile) + "*"))
				File.Delete(old);
			int count = 0;
			using (ZipArchive zip = ZipFile.Open(zipFile + "0", ZipArchiveMode.Create))
			{
				foreach (string file in files)
				{
					zip.CreateEntryFromFile(file, Path.GetRelativePath(baseDir, file).Replace('\\', '/'), CompressionLevel.Optimal);
					count++;
				}
			}
			return count;
		}
	}
}
