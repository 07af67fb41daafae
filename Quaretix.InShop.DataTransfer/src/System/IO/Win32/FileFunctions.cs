/*
 * Routes file operations either to Win32File or to System.IO.File according to AllowLongPathNames,
 * with the arguments passed through. IsValidPath checks the path text only on the System.IO side,
 * and FileSize reads the length from Win32 attribute data or from FileInfo.
 */
using System;
using System.IO;
using System.Security;
using System.Runtime.CompilerServices;
using System.Text;


namespace System.IO.Win32
	{
	public class FileFunctions
		{

		/// <summary>
		/// Tries to open a FileInfo. If successful, no out Exception is returned. If not, out Exception explains why.
		/// Returns false if the file could not be opened.
		/// </summary>
		public static bool IsValidPath(string Path, bool AllowLongPathNames, out Exception PathError)
			{
			// With long paths allowed, no check is made: the result is true and PathError is null.
			if (AllowLongPathNames)
				{
				PathError = null;
				return true;
				}
			else
				{
				try
					{
					// Constructing a FileInfo validates the path text without touching the disk,
					// so a true result says nothing about whether the file exists.
					// ArgumentNullException must be caught before its base class
					// ArgumentException. Other exceptions, such as SecurityException, propagate to
					// the caller.
					FileInfo I = new FileInfo(Path);
					}
				catch(PathTooLongException E)
					{
					PathError = E;
					return false;
					}
				catch(NotSupportedException E)
					{
					PathError = E;
					return false;
					}
				catch(ArgumentNullException E)
					{
					PathError = E;
					return false;
					}
				catch(ArgumentException E)
					{
					PathError = E;
					return false;
					}

				PathError = null;
				return true;
				}
			}

		public static FileStream Open(string filepath, FileMode mode, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.Open(filepath, mode); else return File.Open(filepath, mode);
			}
		public static FileStream Open(string filepath, FileMode mode, FileAccess access, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.Open(filepath, mode, access); else return File.Open(filepath, mode, access);
			}
		public static FileStream Open(string FilePath, FileMode Mode, FileAccess Access, FileShare Share, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.Open(FilePath, Mode, Access, Share); else return File.Open(FilePath, Mode, Access, Share);
			}

		public static FileStream OpenRead(string filepath, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.OpenRead(filepath); else return File.OpenRead(filepath);
			}

		public static FileStream OpenWrite(string filepath, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.OpenWrite(filepath); else return File.OpenWrite(filepath);
			}

		public static FileStream Create(string filepath, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.Create(filepath); else return File.Create(filepath);
			}
		public static FileStream Create(string filepath, int buffersize, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.Create(filepath); else return File.Create(filepath, buffersize);
			}

		public static bool Exists(string FileName, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.Exists(FileName); else return File.Exists(FileName);
			}

		public static void Copy(string SourceFileName, string DestFileName, bool Overwrite, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) Win32File.Copy(SourceFileName, DestFileName, Overwrite); else File.Copy(SourceFileName, DestFileName, Overwrite);
			}
		public static void Delete(string FileName, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) Win32File.Delete(FileName); else File.Delete(FileName);
			}

		public static string ReadAllText(string path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.ReadAllText(path); else return File.ReadAllText(path);
			}
		public static string ReadAllText(string Path, System.Text.Encoding Encoding, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32File.ReadAllText(Path, Encoding); else return File.ReadAllText(Path, Encoding);
			}

		public static long FileSize(string Path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames)
				{
				WIN32_FILE_ATTRIBUTE_DATA Data;
				// Win32File.Exists with its out parameter provides the existence check and the
				// attribute block in one call, so a missing file becomes FileNotFoundException
				// here.
				if (Win32File.Exists(Path, out Data))
					return (long)Data.FileSize;
				else
					throw new FileNotFoundException("File not found: " + Path);
				}
			else
				{
				// FileInfo.Length throws FileNotFoundException itself when the file is missing.
				FileInfo FI = new FileInfo(Path);
				return FI.Length;
				}
			}
		}
	}
