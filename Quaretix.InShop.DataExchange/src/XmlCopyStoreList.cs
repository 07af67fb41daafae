/*
 * Keeps strings in a temporary UTF-8 file and holds only their byte ranges in memory, so each
 * entry is read back by index. In client mode the file sits in the temp folder and stays open for
 * writing between Adds. In server mode it sits beside the source file, and each Add opens and
 * closes it. LockFile swaps the writer for a read-only handle, and DeleteFile releases the handles
 * and removes the file in client mode only.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// Byte offsets of one stored value in the backing file. FinishIndex is exclusive, so the length
  /// is FinishIndex - StartIndex.
  /// </summary>
  class FilePosition
  {
    long startIndex;
    public long StartIndex { get => startIndex; set => startIndex = value; }
    long finishIndex;
    public long FinishIndex { get => finishIndex; set => finishIndex = value; }
  }

  class XmlCopyStoreList : List<FilePosition>
  {
    string fileName;
    bool ServerMode;

    FileStream _openedFile = null;
    TextWriter _textWriter = null;

    internal XmlCopyStoreList(string FileName, bool ServerMode)
    {        
      this.ServerMode = ServerMode;
      string directory;
      if (ServerMode)
      {
        directory = System.IO.Path.GetDirectoryName(FileName);
      }
      else
      {
        // Client mode writes under the user's temp folder and creates it if needed; server mode
        // uses the source file's own folder.
        directory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Quaretix\\IS4\\Temp\\import");
        if (!System.IO.Directory.Exists(directory)) System.IO.Directory.CreateDirectory(directory);
      }
      string fileName = System.IO.Path.GetFileNameWithoutExtension(FileName);
      // The file name is the source name without its extension, plus a timestamp and .xml. Any
      // file already at that path is deleted, so the store starts empty.
      fileName = fileName + System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xml";
      this.fileName = System.IO.Path.Combine(directory, fileName);

      if (File.Exists(this.fileName)) File.Delete(this.fileName);

      if (!ServerMode)
        CreateAndOpenFile();	
	  }

    void CreateAndOpenFile()
    {
      _openedFile = new System.IO.FileStream(fileName, FileMode.Append, FileAccess.Write);
      _textWriter = new System.IO.StreamWriter(_openedFile, System.Text.Encoding.UTF8);
    }

    /// <summary>
    /// When no handle is held, as in server mode or after UnlockFile, each Add opens the file in
    /// append mode, writes the value and closes the file again.
    /// </summary>
    public new void Add(string value)
    {
      FilePosition position = new FilePosition();
      if (_openedFile == null)
      {
        using (System.IO.FileStream fs = new System.IO.FileStream(fileName, FileMode.Append, FileAccess.Write))
        {
          using (System.IO.TextWriter tr = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
          {
            Add(value, position, fs, tr);
          }
        }
      }
      else
      {
        Add(value, position, _openedFile, _textWriter);
      }
    }

    private void Add(string value, FilePosition position, FileStream fs, TextWriter tr)
    {
      position.StartIndex = fs.Position;
      tr.Write(value);
      // The flush is needed before Position is read again, because StreamWriter buffers its
      // output. For example, a 4-byte value written at offset 100 records 100 and 104.
      tr.Flush();
      position.FinishIndex = fs.Position;
      base.Add(position);
    }

    public void DeleteFile()
    {
      if (!ServerMode)
      {
        UnlockFile();
        try 
        {
          File.Delete(fileName);
        }
        catch(Exception)
        {}        
      }
    }

    private void UnlockFile()
    {
      if (_textWriter != null)
      {
        _textWriter.Close();
        _textWriter.Dispose();
        _textWriter = null;
      }

      if (_openedFile != null)
      {
        try
        {
          _openedFile.Close();
          _openedFile.Dispose();
        }
        catch
        {
          // Catch any exception, expect ThreadAbortException as it might be often thrown.
        }
        finally
        {
          _openedFile = null;
        }
      }
    }

    /// <summary>
    /// Opens the file read-only, seeks to the stored offset and decodes exactly that byte range as
    /// UTF-8, then trims surrounding whitespace. An index outside the list throws from the indexer.
    /// </summary>
    public string getString(int index)
    {
      string ret = null;
      if (base[index] == null)
        return null;
      FilePosition position = base[index];

      using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
      {
        using (TextReader tr = new StreamReader(fs, System.Text.Encoding.UTF8))
        {
          byte[] buffer = new byte[position.FinishIndex - position.StartIndex];
          fs.Position = position.StartIndex;
          fs.Read(buffer, 0, buffer.Length);
          ret = System.Text.Encoding.UTF8.GetString(buffer).Trim();          
        }
      }   
      return ret;      
    }

    /// <summary>
    /// Closes the writer and keeps the file open read-only, so that it stays locked
    /// while the stored values are being read.
    /// </summary>
    internal void LockFile()
    {        
      // Swapping the write handle for a read-only one lets getString's own read-only opens share
      // the file.
      UnlockFile();
      if (!ServerMode && _openedFile == null)
      {
        _openedFile = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
      }
    }
  }
}
