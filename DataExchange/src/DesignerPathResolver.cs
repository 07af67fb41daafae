using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Quaretix.InShop.DataExchange
{
   public static class DesignerPathResolver
   {
      /// <summary>
      /// The registered install folder is returned at once if it holds inshop.exe. Otherwise the
      /// subfolders of the fixed and special folders are searched, and "" is returned when nothing
      /// is found.
      /// </summary>
      public static string GetDesignerPath()
      {
         List<string> _uniquepaths = new List<string>();

         string _dir;
         //Try to locate the designer from its installation
         if (GetInshopDirFromInstallSchema(out _dir))
         {
            //the registered folder may not contain the exe
            if (IsInshopFolder(_dir))
               return _dir;
            AddUniquePath(_dir, _uniquepaths);
         }

         string _programfiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
         string _commonprogramfiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
         AddUniquePath("C:\\Program Files", _uniquepaths);
         AddUniquePath("C:\\Program Files\\Quaretix", _uniquepaths);
         AddUniquePath(_programfiles, _uniquepaths);
         AddUniquePath(System.IO.Path.Combine(_programfiles, "Quaretix"), _uniquepaths);
         AddUniquePath(System.IO.Path.Combine(_programfiles, "asdfg"), _uniquepaths);
         AddUniquePath(_commonprogramfiles, _uniquepaths);
         AddUniquePath(System.IO.Path.Combine(_commonprogramfiles, "Quaretix"), _uniquepaths);
         return SelectInshopDir(SearchPossibleInshopFoldersInFolders(_uniquepaths.ToArray()));
      }


      /// <summary>
      /// Adds unique path to list of paths. The path does not have to be unique as is, but to full extended path
      /// </summary>
      /// <param name="PathToAdd">Path for the folder. Expanded to full path for comparison with other pathes.</param>
      /// <param name="PathList">List of pathes to extend with PathToAdd value</param>
      private static void AddUniquePath(string PathToAdd,List<string> PathList)
      {
         // The paths are compared in their expanded form, so "C:\Program Files" and the special
         // folder value collapse into one entry when they are equal.
         string _fullpath = System.IO.Path.GetFullPath(PathToAdd);
         if (!PathList.Contains(_fullpath))
            PathList.Add(_fullpath);
      }

      /// <summary>
      /// Searches the list of pathes for all subfolders and tests whether they are valid by inshop standards.
      /// </summary>
      /// <param name="SearchPaths">List of paths where the subfolders will be searched.</param>
      /// <returns>Array of strings containing the possible paths for insop designer.</returns>
      private static string[] SearchPossibleInshopFoldersInFolders(string[] SearchPaths)
      {
         List<string> _paths = new List<string>();
         foreach (string _path in SearchPaths)
         {
            if (!string.IsNullOrEmpty(_path))
            {
               try
               {
                  string[] _dirs = Directory.GetDirectories(_path);

                  foreach (string _dir in _dirs)
                  {
                     try
                     {
                        // Directory.GetDirectories already returns full paths, so Combine simply
                        // returns _dir.
                        string _inshopPath = System.IO.Path.Combine(_path, _dir);
                        if (IsInshopFolder(_inshopPath))
                           _paths.Add(_inshopPath);
                     }
                     catch
                     {
                     }
                  }
               }
               catch
               {
               }
            }
         }
         return _paths.ToArray();
      }

      /// <summary>
      /// Selects designer instance based on max(timestamp of inshop.exe)
      /// </summary>
      /// <param name="PossibleDirs">List of instances in the system.</param>
      /// <returns>The selected instance.</returns>
      private static string SelectInshopDir(string[] PossibleDirs)
      {
         if (PossibleDirs.Length == 0)
            return string.Empty;
         else if (PossibleDirs.Length == 1)
            return PossibleDirs[0];
         else
         {
            string _dir = string.Empty;
            DateTime _timestamp = DateTime.MinValue;
            foreach (string _path in PossibleDirs)
            {
               try
               {
                  FileInfo _fi = new FileInfo(System.IO.Path.Combine(_path, "inshop.exe"));
                  // When several folders match, the newest inshop.exe by UTC write time wins. On a
                  // tie, the first one found is kept.
                  if (_fi.LastWriteTimeUtc > _timestamp)
                  {
                     _dir = _path;
                     _timestamp = _fi.LastWriteTimeUtc;
                  }
               }
               catch
               {
               }
            }
            return _dir;
         }
      }


      public static bool GetInshopDirFromInstallSchema(out string path)
      {
         bool _result = false;
         path = string.Empty;
         try
         {
            //Lets check if inshop.schemalibrary class is registered
            RegistryKey _rklocation = Registry.ClassesRoot.OpenSubKey("inshop.SchemaLibrary\\shell\\open\\command", false);
            if (_rklocation != null)
            {
               string _binarypath = _rklocation.GetValue("").ToString();
               // This expects a quoted exe path in the default value. Anything else throws and
               // gives false, because the exception is swallowed.
               string[] _segments = _binarypath.Split(new char[] { '\"' });
               path = _segments[1].Replace("\\inshop.exe", "");
               _result = true;
            }
         }
         catch (System.Exception)
         {
         }
         return _result;
      }

      public static bool IsInshopFolder(string Folder)
      {
         try
         {
            if (string.IsNullOrEmpty(Folder))
               return false;
            if (File.Exists(System.IO.Path.Combine(Folder, "inshop.exe")))
               return true;
            return false;
         }
         catch
         {
            return false;
         }
      }
   }
}
