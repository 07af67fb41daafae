/*
 * Routes directory operations either to Win32Directory or to System.IO.Directory, chosen by the
 * AllowLongPathNames flag that every wrapper takes. The recursive delete walks the tree itself
 * with System.IO calls, clears file attributes and retries once after a short pause. Before
 * deleting, it moves the process's current directory out of the tree if needed. Failures get
 * details added to Exception.Data, and the flag-driven Delete rewraps them as text built by
 * ExceptionsToString. That text covers the exception chain and its Data, plus a stack trace that
 * DoShortenStackTrace can condense by parsing it with StackTraceReader. ExceptionDeepSearch looks
 * for a substring through a chain, including exceptions held in Data.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace System.IO.Win32
	{
	/// <summary>
	/// Holds only static members and no fields of its own, though the recursive delete can change
	/// the process-wide current directory.
	/// </summary>
	public class DirectoryFunctions
		{
		/// <summary>
		/// Each wrapper of this shape sends a true flag to Win32Directory and a false flag to
		/// System.IO.Directory with the same arguments, so results and exceptions come from
		/// whichever side is chosen.
		/// </summary>
		public static bool Exists(string Path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.Exists(Path); else return Directory.Exists(Path);
			}
		public static void CreateDirectory(string Path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) Win32Directory.CreateDirectory(Path); else Directory.CreateDirectory(Path);
			}
		public static string[] GetFileSystemEntries(string Path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.GetFileSystemEntries(Path); else return Directory.GetFileSystemEntries(Path);
			}
		public static string[] GetDirectories(string Path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.GetDirectories(Path); else return Directory.GetDirectories(Path);
			}
		public static string[] GetDirectories(string Path, string SearchPattern, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.GetDirectories(Path, SearchPattern); else return Directory.GetDirectories(Path, SearchPattern);
			}
		public static string[] GetDirectories(string Path, string SearchPattern, SearchOption SearchOption, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.GetDirectories(Path, SearchPattern, SearchOption); else return Directory.GetDirectories(Path, SearchPattern, SearchOption);
			}
		public static string[] GetFiles(string Path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.GetFiles(Path); else return Directory.GetFiles(Path);
			}
		public static string[] GetFiles(string Path, string SearchPattern, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.GetFiles(Path, SearchPattern); else return Directory.GetFiles(Path, SearchPattern);
			}
		public static string[] GetFiles(string Path, string SearchPattern, SearchOption SearchOption, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.GetFiles(Path, SearchPattern, SearchOption); else return Directory.GetFiles(Path, SearchPattern, SearchOption);
			}
		public static void Delete(string Path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) Win32Directory.Delete(Path); else Directory.Delete(Path);
			}


		/// <summary>
		/// With long paths, Win32Directory does the recursion. Otherwise a recursive delete goes
		/// through DeleteDirectoryRecursively rather than Directory.Delete(Path, true), so
		/// read-only files and reparse points are handled as that method does.
		/// </summary>
		public static void Delete(string Path, bool Recursive, bool AllowLongPathNames)
			{
			try
				{
				if (AllowLongPathNames) Win32Directory.Delete(Path, Recursive);
				else if (Recursive) DeleteDirectoryRecursively(Path);
				else Directory.Delete(Path, false);
				}
			catch(Exception E)
				{
				// Whichever branch threw, the three arguments are added to Data so that they
				// appear in the text built below.
				E.Data["Path"] = Path;
				E.Data["Recursive"] = Recursive;
				E.Data["AllowLongPathNames"] = AllowLongPathNames;
				// The new exception carries only formatted text: the chain in outer-to-inner
				// order, with Data and full stack traces. The caught exception is not attached as
				// InnerException, so callers see a plain Exception.
				throw new Exception(ExceptionsToString(E, false, true, false));
				}
			}

		/// <summary>
		/// Deletes a directory recursively, operating on the genuine path. Fails if the path is too long.
		/// </summary>
		public static void DeleteDirectoryRecursively(string Path)
			{
			if (Path == null) throw new ArgumentNullException("Path");

			// Make a path absolute:
			Path = System.IO.Path.GetFullPath(Path);

			// Get current directory:
			string CurrentDir = System.IO.Path.GetFullPath(Directory.GetCurrentDirectory());

			// Both paths are absolute at this point. If the current directory lies inside Path, it
			// moves to Path's parent first, because a directory in use as the current directory
			// cannot be removed.
			try
				{
				// If CurrentDir is inside Path, move the current directory to the parent of Path:
				if (IsSubdirectory(CurrentDir, Path)) Directory.SetCurrentDirectory(System.IO.Path.Combine(Path, ".."));

				// Delete the directory:
				DeleteDirectoryRecursivelyInternal(Path);
				}
			catch(IOException E)
				{
				// Only IOException is annotated here; other types, such as
				// UnauthorizedAccessException, pass through without the Path entry.
				E.Data["Path"] = Path;
				throw E;
				}
			}
		/// <summary>
		/// Works depth-first: files first, then each subdirectory, then the now-empty directory
		/// itself with a non-recursive delete. Both lists are taken before anything is deleted, so
		/// an entry created meanwhile makes the final delete throw.
		/// </summary>
		public static void DeleteDirectoryRecursivelyInternal(string Path)
			{
			// Get a list of all files inside path:
			string[] Files = Directory.GetFiles(Path);

			// Get a list of all directories inside path:
			string[] SubDirs = Directory.GetDirectories(Path);

			// Delete all files:
			foreach(string File in Files)
				{
				// An IOException from the attribute change or from the retried delete gets the
				// file name and the file count added to Data before it is rethrown.
				try
					{
					// Make sure we don't have write protection on the file:
					System.IO.File.SetAttributes(File, System.IO.FileAttributes.Normal);

					// A first IOException, for example from a file still briefly held open, gets
					// one retry after 100 ms; a second failure reaches the outer catch.
					try
						{
						System.IO.File.Delete(File);
						}
					catch(IOException)
						{
						System.Threading.Thread.Sleep(100);
						System.IO.File.Delete(File);
						}
					}
				catch(IOException E)
					{
					E.Data["Files.Length"] = (Files == null) ? "NULL" : Files.Length.ToString();
					E.Data["File"] = File;
					throw E;
					}
				}

			// Call this function recursively for every directory; links are removed without following them:
			foreach(string D in SubDirs)
				{
				// GetDirectories also lists junctions and symbolic directory links. Checking the
				// ReparsePoint flag keeps the recursion inside the tree being deleted and leaves
				// the link targets' contents untouched.
				if ((System.IO.File.GetAttributes(D) & System.IO.FileAttributes.ReparsePoint) != 0) Directory.Delete(D, false);
				else DeleteDirectoryRecursivelyInternal(D);
				}

			// Finally delete the directory itself:
			try
				{
				// This uses the same single 100 ms retry as for files, and the directory name is
				// added to Data on failure.
				try
					{
					Directory.Delete(Path, false); // non-recursive!
					}
				catch(IOException)
					{
					System.Threading.Thread.Sleep(100);
					Directory.Delete(Path, false); // non-recursive!
					}
				}
			catch(IOException E)
				{
				E.Data["Dir"] = Path;
				throw E;
				}
			}
		/// <summary>
		/// Returns true, if one directory is inside the other directory.
		/// </summary>
		private static bool IsSubdirectory(string SubDir, string Dir)
			{
			// Both paths are made absolute, stripped of one trailing separator, lower-cased and
			// then compared by prefix. Example: C:\Work\Sub and C:\work\ become c:\work\sub and
			// c:\work, giving true; equal paths also give true.
			SubDir = Path.GetFullPath(SubDir);
			Dir = Path.GetFullPath(Dir);

			// Make sure there is no trailing backslash:
			if (SubDir[SubDir.Length-1] == System.IO.Path.DirectorySeparatorChar || SubDir[SubDir.Length-1] == System.IO.Path.AltDirectorySeparatorChar)
				SubDir = SubDir.Substring(0, SubDir.Length-1);
			if (Dir[Dir.Length-1] == System.IO.Path.DirectorySeparatorChar || Dir[Dir.Length-1] == System.IO.Path.AltDirectorySeparatorChar)
				Dir = Dir.Substring(0, Dir.Length-1);

			// Convert to lower case:
			SubDir = SubDir.ToLower();
			Dir = Dir.ToLower();

			// On windows filesystems, drive letters are case insensitive, so make sure the strings above are lower case:
			return SubDir.StartsWith(Dir);
			}
		/// <summary>
		/// Builds one line of text: each exception in the InnerException chain is written as type
		/// name, message, optional Data and stack trace. One list of exceptions already written is
		/// shared across the whole call, so the same exception object reached twice, through the
		/// chain or through Data, makes it throw.
		/// </summary>
		public static string ExceptionsToString(Exception E, bool ReverseExceptionOrder, bool IncludeData, bool ShortenStackTrace)
			{
			StringBuilder Result = new StringBuilder();

			List<Exception> ProcessedExceptionsList = new List<Exception>();
			ExceptionsToString(E, ReverseExceptionOrder, IncludeData, ShortenStackTrace, Result, ProcessedExceptionsList);
			return Result.ToString();
			}
		private static void ExceptionsToString(Exception E, bool ReverseExceptionOrder, bool IncludeData, bool ShortenStackTrace, StringBuilder Result, List<Exception> ProcessedExceptionsList)
			{
			List<Exception> ExceptionList = new List<Exception>();

			// The chain is collected into a list first so that it can be reversed before any text
			// is written.
			Exception I = E;
			while(I != null)
				{
				ExceptionList.Add(I);
				I = I.InnerException;
				}

			if (ReverseExceptionOrder) ExceptionList.Reverse();

			for(int i=0; i<ExceptionList.Count; i++)
				{
				// Numbering starts at 1 for the second entry. Three exceptions give 'A:msg<trace>.
				// INNER1:B:msg<trace>. INNER2:C:...', or OUTER labels with the innermost first
				// when reversed.
				if (i > 0)
					{
					if (ReverseExceptionOrder) Result.Append(". OUTER"); else Result.Append(". INNER");
					Result.Append(i);
					Result.Append(":");
					}
				ExceptionToString(ExceptionList[i], IncludeData, ShortenStackTrace, Result, ProcessedExceptionsList);
				}
			}
		/// <summary>
		/// Passes no tracking list, so the InnerException chain is not followed and Data-held
		/// exceptions are written without the repeated-object check.
		/// </summary>
		public static string ExceptionToString(Exception E, bool IncludeData, bool ShortenStackTrace)
			{
			StringBuilder Result = new StringBuilder();
			ExceptionToString(E, IncludeData, ShortenStackTrace, Result, null);
			return Result.ToString();
			}
		private static void ExceptionToString(Exception E, bool IncludeData, bool ShortenStackTrace, StringBuilder Result, List<Exception> ProcessedExceptionsList)
			{
			string KeyStr;

			// A null exception is written as the text NULL rather than throwing.
			if (E == null) Result.Append("NULL");
			else
				{
				if (ProcessedExceptionsList != null)
					{
					if (ProcessedExceptionsList.Contains(E)) throw new Exception("Circular exception references.");
					ProcessedExceptionsList.Add(E);
					}
				Result.Append(E.GetType().Name);
				Result.Append(":");
				// The framework's default message 'Exception of type ... was thrown.' only repeats
				// the type name, so it is left out, leaving just 'TypeName:'.
				if (!(E.Message.StartsWith("Exception of type") && E.Message.EndsWith("was thrown."))) Result.Append(E.Message);
				// A WebException also gets its Status value.
				if (E is System.Net.WebException)
					{
					Result.Append(", Status:");
					Result.Append(((System.Net.WebException)E).Status);
					}

				if (IncludeData)
					{
					if (E.Data != null)
						{
						if (E.Data.Count > 0)
							{
							bool IsFirst = true;
							// Only string keys are written, and keys starting with 'HelpLink.' are
							// skipped. The braces open at the first written key, so if every key
							// is skipped no ',Data={}' appears. Example: Path=C:\x and
							// Recursive=True give ',Data={Path=C:\x,Recursive=True}'.
							foreach(object KeyObj in E.Data.Keys)
								{
								KeyStr = KeyObj as string;
								if (KeyStr != null)
									{
									if (!KeyStr.StartsWith("HelpLink."))
										{
										if (IsFirst)
											{
											Result.Append(",Data={");
											IsFirst = false;
											}
										else
											{
											Result.Append(',');
											}
										Result.Append(KeyStr);
										Result.Append('=');

										if (E.Data[KeyObj] != null)
											{
											if (E.Data[KeyObj] is Exception)
												{
												// An exception stored as a Data value is written
												// inline and recursively, with the same options and
												// tracking list.
												ExceptionToString((Exception)E.Data[KeyObj], IncludeData, ShortenStackTrace, Result, ProcessedExceptionsList);
												}
											else if (E.Data[KeyObj] is object[])
												{
												// An object array shows its length and at most its
												// first 4 items.
												ArrayToString((object[])E.Data[KeyObj], 4, Result);
												}
											else if (E.Data[KeyObj] != null)
												Result.Append(E.Data[KeyObj].ToString());
											}
										}
									}
								}
							if (!IsFirst)	Result.Append('}');
							}
						}
					}


				// If shortening throws, for example because the parser meets an unexpected token,
				// the full stack trace is written instead; there is no separator before the trace.
				if (ShortenStackTrace)
					{
					try
						{
						Result.Append(DoShortenStackTrace(E.StackTrace));
						}
					catch
						{
						Result.Append(E.StackTrace);
						}
					}
				else
					Result.Append(E.StackTrace);
				}
			}

		/// <summary>
		/// Condenses a trace to one line of 'at Type.Method(names) in File.cs:line' entries. Frames
		/// whose names start with 'System.', other than System.IO.Win32, are counted rather than
		/// printed, with an omission note at the next kept or last frame. Example: for frames R,
		/// S1, S2, S3, T where only the S frames are system frames, S1 resets the count to 0 and is
		/// dropped. S2 brings the count to 1 and is printed, S3 makes it 2, and the note 'omitted 2
		/// system methods' comes before T.
		/// </summary>
		private static string DoShortenStackTrace(string StackTrace)
			{
			StackTraceInfo StackInfo = ParseStackTrace(StackTrace);
			StringBuilder Result = new StringBuilder();

			int? SkipCount=0;
			bool FirstMethodPrinted=true;

			for(int i=0; i<StackInfo.Count; i++)
				{
				StackTraceMethodInfo Method = StackInfo[i];

				// Frames from the System.IO.Win32 namespace count as non-system, so these helpers
				// stay visible in the shortened trace.
				bool IsSystemMethod = (Method.Name.StartsWith("System.") && (!Method.Name.StartsWith("System.IO.Win32")));

				if (IsSystemMethod)
					{
					if (SkipCount == null) SkipCount = 0; else SkipCount++;
					}

				if (!IsSystemMethod || (i == StackInfo.Count -1))
					{
					if ((SkipCount ?? 0) > 0) // If some methods have been skipped.
						{
						Result.Append(" at [...omitted "); Result.Append(SkipCount.Value.ToString());
						if (SkipCount.Value > 1) Result.Append(" system methods...]"); else Result.Append(" system method...]");
						}
					SkipCount = null;
					}

				if (!IsSystemMethod || (SkipCount ?? 0) == 1)
					{
					if (FirstMethodPrinted) FirstMethodPrinted = false; else Result.Append(" ");
					Result.Append("at "); Result.Append(Method.ShortName); Result.Append("(");
					bool BisFirst=true;
					foreach(StackTraceMethodParamInfo Param in Method.Params)
						{
						if (BisFirst) BisFirst=false; else Result.Append(",");
						Result.Append(Param.Name);
						}
					Result.Append(")");
					if (!string.IsNullOrEmpty(Method.SourceFileName))
						{
						Result.Append(" in ");
						Result.Append(Method.ShortSourceFileName);
						if (!string.IsNullOrEmpty(Method.SourceLineNumber))
							{
							Result.Append(":");
							Result.Append(Method.SourceLineNumber);
							}
						}

					}

				}
			return Result.ToString();
			}

		/// <summary>
		/// A null or empty trace gives an empty list. Any parse error propagates to
		/// ExceptionToString, which then falls back to the raw trace.
		/// </summary>
		private static StackTraceInfo ParseStackTrace(string StackTrace)
			{
			StackTraceInfo Result = new StackTraceInfo();
			if (string.IsNullOrEmpty(StackTrace)) return Result;

			StackTraceReader Reader = new StackTraceReader(StackTrace);
			StackTraceMethodInfo? Method;
			while((Method = Reader.ReadMethod()).HasValue)
				{
				Result.Add(Method.Value);
				}
			return Result;
			}

		private static void ArrayToString(object[] A, int? MaxItems, StringBuilder Result)
			{
			// Example: MaxItems 4 with a 6-item array gives '(6){a,b,c,d,...}', and null items
			// print as NULL.
			int Count = MaxItems ?? int.MaxValue;
			if (A.Length < MaxItems) Count = A.Length;

			Result.Append('(');
			Result.Append(A.Length);
			Result.Append(')');
			Result.Append('{');
			for(int i=0; i<Count; i++)
				{
				if (i > 0) Result.Append(',');
				Result.Append((A[i] ?? "NULL").ToString());
				}
			if (A.Length > Count) Result.Append(",...");
			Result.Append('}');
			}

		/// <summary>
		/// Represents one parsed frame. SourceFileName and SourceLineNumber stay null when the
		/// frame has no file part.
		/// </summary>
		private struct StackTraceMethodInfo
			{
			public string Name;
			public StackTraceMethodParamInfo[] Params;
			public string SourceFileName;
			public string SourceLineNumber;

			// returns the part behind System.Type.Method, so the method name only without parameters and stuff:
			public string ShortName
				{
				get
					{
					// Keeps the last two dotted parts: 'System.IO.File.Delete' gives
					// 'File.Delete'.
					return GetTextAfterSemifinalDot(Name);
					}
				}

			public string ShortSourceFileName
				{
				get
					{
					// Return the part after the final backslash if it is a C# file:
					if (SourceFileName != null && SourceFileName.EndsWith(".cs")) return GetTextAfterFinalBackslash(SourceFileName);
					// File names not ending in .cs are shown in full.
					return SourceFileName;
					}
				}
			/// <summary>
			/// A name with one dot or none comes back whole; a dot at index 0 does not count as the
			/// final dot, so '.X' is unchanged.
			/// </summary>
			private static string GetTextAfterSemifinalDot(string Text)
				{
				if (Text == null) return null;
				int FinalDot = Text.LastIndexOf('.');
				if (FinalDot > 0)
					{
					int SemiFinalDot = Text.LastIndexOf('.', FinalDot-1);
					if (SemiFinalDot >= 0) return Text.Substring(SemiFinalDot+1);
					return Text;
					}
				return Text;
				}
			private static string GetTextAfterFinalBackslash(string Text)
				{
				if (Text == null) return null;
				int FinalBackslash = Text.LastIndexOf('\\');
				// 'C:\src\Worker.cs' gives 'Worker.cs'; a backslash at index 0 or as the last
				// character leaves the text unchanged.
				if (FinalBackslash > 0 && FinalBackslash < Text.Length-1)
					{
					return Text.Substring(FinalBackslash+1);
					}
				return Text;
				}
			}

		private class StackTraceInfo : List<StackTraceMethodInfo>
			{
			}

		/// <summary>
		/// Tokenizer over one stack-trace string with one token of lookahead: PeekToken caches the
		/// next token, and ReadToken takes that cached token or reads a new one, storing it in
		/// CurrentToken. Mode decides whether ':' ends a token.
		/// </summary>
		private class StackTraceReader
			{
			private string _StackTrace;
			private int _Pos=0;
			private string _PeekedToken=null;

			private string _CurrentToken=null;

			public enum ModeEnum { Method, FileName };
			/// <summary>
			/// ReadMethod sets Mode to Method for names and parameters and to FileName just before
			/// the file token.
			/// </summary>
			public ModeEnum Mode=ModeEnum.Method;
	
			public StackTraceReader(string StackTrace)
				{
				_StackTrace = StackTrace;
				}
			public string CurrentToken
				{
				get { return _CurrentToken; }
				}
			public string PeekToken()
				{
				if (_PeekedToken != null) return _PeekedToken;
				_PeekedToken = ReadTokenInternal();
				return _PeekedToken;
				}
			public string ReadToken()
				{
				if (_PeekedToken != null)
					{
					_CurrentToken = _PeekedToken;
					_PeekedToken = null;
					}
				else
					_CurrentToken = ReadTokenInternal();
				return _CurrentToken;
				}
			private string ReadTokenInternal()
				{
				if (_Pos >= _StackTrace.Length) return null;

				// Skip whitespace:
				while(_Pos < _StackTrace.Length && (_StackTrace[_Pos] == ' ' || _StackTrace[_Pos] == '\t' || _StackTrace[_Pos] == '\n' || _StackTrace[_Pos] == '\r')) _Pos++;

				// Return text from [(,:] as one token:
				if (_StackTrace[_Pos] == '(' || _StackTrace[_Pos] == ')' || _StackTrace[_Pos] == ',' || _StackTrace[_Pos] == ':') return _StackTrace[_Pos++].ToString();

				// Read until one of these:
				int Start = _Pos;
				int ColonCount=0;
				while(_Pos < _StackTrace.Length)
					{
					if (_StackTrace[_Pos] == ':')
						{
						if (Mode == ModeEnum.Method) break; // ':' token
						if (Mode == ModeEnum.FileName)
							{
							ColonCount++;
							if (ColonCount > 1) break; // ':' token
							if ((_Pos - Start == 5) && _StackTrace.Substring(Start, 4) != "\\\\?\\") break; // no '\\?\' prefix
							if (_Pos - Start != 1) break; // no 'C:' drive specifier
							}
						}
					if (_StackTrace[_Pos] == '(' || _StackTrace[_Pos] == ')' || _StackTrace[_Pos] == ',') break;
					if (_StackTrace[_Pos] == ' ' || _StackTrace[_Pos] == '\t' || _StackTrace[_Pos] == '\n' || _StackTrace[_Pos] == '\r') break;
					_Pos++;
					}

				// Returns null when no characters were consumed.
				if (Start == _Pos) return null; // no token

				return _StackTrace.Substring(Start, _Pos - Start);
				}
			/// <summary>
			/// Parses one frame of the form 'at Name(Type name, ...) in File:line N' and returns
			/// null once no tokens remain. A leading word other than 'at', 'v' or empty throws.
			/// </summary>
			public StackTraceMethodInfo? ReadMethod()
				{
				if (PeekToken() == null) return null;
				ReadToken();

				// Read 'at' or 'v' token:
				if (CurrentToken == "at" || CurrentToken == "v" || CurrentToken == "") Mode = ModeEnum.Method;
				else throw new Exception("StackTraceParser expected token 'at' or 'v'.");

				StackTraceMethodInfo M = new StackTraceMethodInfo();

				// Read method name:
				M.Name = ReadToken();
				if (M.Name == null) throw new Exception("StackTraceParser expected MethodName, but EOF was found.");

				// Read parameters:
				List<StackTraceMethodParamInfo> Params = new List<StackTraceMethodParamInfo>();
				if (ReadToken() != "(") throw new Exception("StackTraceParser expected token '('.");
				while(PeekToken() != ")" && PeekToken() != null)
					{
					if (Params.Count > 0)
						{
						if (ReadToken() != ",") throw new Exception("StackTraceParser expected token ')' or ','.");
						}

					StackTraceMethodParamInfo P = new StackTraceMethodParamInfo();
					P.Type = ReadToken();
					// A parameter followed directly by ',' is a single token, used as both type
					// and name; otherwise the type comes first, then the name. '(String path,
					// Boolean recursive)' yields the names path and recursive, which are what
					// DoShortenStackTrace prints.
					if (PeekToken() == ",")
						{
						P.Name = P.Type;
						}
					else
						P.Name = ReadToken();

					Params.Add(P);
					}

				if (PeekToken() == null)
					{
					if (PeekToken() == null) throw new Exception("StackTraceParser expected ')' or ',', but EOF was found.");
					}
				if (ReadToken() != ")") throw new Exception("StackTraceParser expected ')'.");
				M.Params = Params.ToArray();

				// Read sourcefile and line number:
				if (PeekToken() == "in" || PeekToken() == "v")
					{
					// The word after ':' must be 'line', and the token after it, for example '42',
					// becomes SourceLineNumber as text.
					Mode = ModeEnum.FileName;
					ReadToken();
					M.SourceFileName = ReadToken();
					if (PeekToken() == ":")
						{
						ReadToken();
						if (ReadToken() != "line") throw new Exception("StackTraceParser expected token 'line'.");
						M.SourceLineNumber = ReadToken();
						}
					}

				return M;
				}
			}
		private struct StackTraceMethodParamInfo
			{
			public string Type;
			public string Name;
			}




		/// <summary>
		/// Returns true once StringToSearchFor occurs in a selected field, in the text of any Data
		/// key or value, or in exceptions held there or down the InnerException chain. E itself is
		/// depth 1, so MaxDepth 1 checks only E's fields and Data text, and null means no limit. A
		/// null E gives false; an empty search string throws.
		/// </summary>
		public static bool ExceptionDeepSearch(
			Exception E,
			string StringToSearchFor,
			bool IncludeFullName,
			bool IncludeMessage,
			bool IncludeSource,
			bool IncludeStackTrace,
			bool IncludeData,
			bool IgnoreCase,
			int? MaxDepth)
			{
			if (E == null) return false;
			if (string.IsNullOrEmpty(StringToSearchFor)) throw new ArgumentException("Argument can't be empty.", "StringToSearchFor");
			return ExceptionDeepSearch(E, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth ?? int.MaxValue, new List<Exception>());
			}
		private static bool ExceptionDeepSearch(
			Exception E,
			string StringToSearchFor,
			bool IncludeFullName,
			bool IncludeMessage,
			bool IncludeSource,
			bool IncludeStackTrace,
			bool IncludeData,
			bool IgnoreCase,
			int MaxDepth,
			List<Exception> ProcessedExceptionsList)
			{
			if (MaxDepth <= 0) return false;

			// The same exception object met twice anywhere in one search throws rather than
			// returning.
			if (ProcessedExceptionsList != null)
				{
				if (ProcessedExceptionsList.Contains(E)) throw new Exception("Circular exception references.");
				ProcessedExceptionsList.Add(E);
				}

			if (IncludeFullName)
				{
				if (IsSubstring(StringToSearchFor, E.GetType().FullName, IgnoreCase)) return true;
				}
			if (IncludeMessage)
				{
				if (IsSubstring(StringToSearchFor, E.Message, IgnoreCase)) return true;
				}
			if (IncludeSource)
				{
				if (IsSubstring(StringToSearchFor, E.Source, IgnoreCase)) return true;
				}
			if (IncludeStackTrace)
				{
				if (IsSubstring(StringToSearchFor, E.StackTrace, IgnoreCase)) return true;
				}
			if (IncludeData)
				{
				if (E.Data != null)
					{
					foreach(object Key in E.Data.Keys)
						{
						if (Key != null)
							{
							if (IsSubstring(StringToSearchFor, Key.ToString(), IgnoreCase)) return true;
							if (Key is Exception)
								if (ExceptionDeepSearch((Exception)Key, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList)) return true;
							}
						object Val = E.Data[Key];
						if (Val != null)
							{
							if (IsSubstring(StringToSearchFor, Val.ToString(), IgnoreCase)) return true;
							if (Val is Exception)
								if (ExceptionDeepSearch((Exception)Val, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList)) return true;
							}
						}
					}
				}

			if (E.InnerException != null)
				if (ExceptionDeepSearch(E.InnerException, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList)) return true;

			return false;
			}
		private static bool IsSubstring(string Substring, string WholeString, bool IgnoreCase)
			{
			if (WholeString == null) return false;
			// Case-insensitive matching upper-cases both strings with the current culture.
			if (IgnoreCase) return WholeString.ToUpper().Contains(Substring.ToUpper());
			return WholeString.Contains(Substring);
			}

		public static string GetCurrentDirectory(bool AllowLongPathNames)
			{
			if (AllowLongPathNames) return Win32Directory.GetCurrentDirectory(); else return Directory.GetCurrentDirectory();
			}
		/// <summary>
		/// Changes the process-wide current directory, which also shifts how relative paths passed
		/// to the other methods resolve.
		/// </summary>
		public static void SetCurrentDirectory(string Path, bool AllowLongPathNames)
			{
			if (AllowLongPathNames) Win32Directory.SetCurrentDirectory(Path); else Directory.SetCurrentDirectory(Path);
			}
		}
	}
