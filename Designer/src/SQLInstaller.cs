/*
 * ConnectionInfo carries a warehouse's FTP and web server settings as plain strings.
 * CommandExecutor loads an SQL script split into batches at lines that read "go", together with an
 * optional "<script>.rep" file of key=value replacements. It then runs each batch, after
 * substitution, over one SqlConnection and raises Progress after each batch. Callers load the
 * commands and set ConnectionString before calling ExecuteCommands. SQLInstaller checks that the
 * database configuration sections exist; if they do not, it shows the Wizard and maps the dialog
 * result to an EnumInstallerResult.
 */
using System;
using System.Collections;
using System.Text;
using Microsoft.SqlServer.Management.Smo;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Resources;
using Quaretix.InShop.Designer.Modules;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;

namespace Quaretix.InShop.Designer
{  
  public class ConnectionInfo
  {
    private string _FtpUser = string.Empty;
    public string FtpUser
    {
      get { return _FtpUser; }
      set { _FtpUser = value; }
    }

    private string _FtpAddress = string.Empty;
    public string FtpAddress
    {
      get { return _FtpAddress; }
      set { _FtpAddress = value; }
    }

    private string _FtpPassword = string.Empty;
    public string FtpPassword
    {
      get { return _FtpPassword; }
      set { _FtpPassword = value; }
    }

    private string _WWWAddress = string.Empty;
    public string WWWAddress
    {
      get { return _WWWAddress; }
      set { _WWWAddress = value; }
    }

    /// <summary>
    /// FtpIsEnabled is kept as text and copied to and from configuration as it is, without parsing
    /// it to a boolean.
    /// </summary>
    private string _FtpIsEnabled = string.Empty;
    public string FtpIsEnabled
    {
      get { return _FtpIsEnabled; }
      set { _FtpIsEnabled = value; }
    }

    private string _ServerUser = string.Empty;
    public string ServerUser
    {
      get { return _ServerUser; }
      set { _ServerUser = value; }
    }

    private string _ServerPassword = string.Empty;
    public string ServerPassword
    {
      get { return _ServerPassword; }
      set { _ServerPassword = value; }
    }

    public ConnectionInfo() {}
  }
  
  #region Command executor
  public class CommandExecutor
  {
        /// <summary>
        /// Compared case-insensitively against the whole trimmed line, so "GO" or "  go " splits a
        /// batch, but "go" followed by other text on the same line does not.
        /// </summary>
        private const string COMMAND_SEPARATOR = "go";

        /// <summary>
        /// Cleared only when a .rep file exists, so loading a script without one keeps the
        /// replacements from an earlier load.
        /// </summary>
        private Hashtable replaceTable = new Hashtable();
        private List<string> commands = new List<string>();
        private string connectionString;
        private object tag;

        /// <summary>
        /// Tabulka replacovacich struktur
        /// </summary>
        public Hashtable ReplaceTable
        {
          get { return replaceTable; } 
        }
        
        /// <summary>
        /// List aktualizovanych commandu
        /// </summary>
        public List<string> Commands
        {
          get { return commands; } 
        }

        /// <summary>
        /// Set before ExecuteNonQuery, so if a batch throws, ActualCommand still returns the text
        /// of the failing batch after substitution.
        /// </summary>
        private string actualCommand;

        public delegate void OnProgress(object sender, int index, int max);
        public event OnProgress Progress;

        /// <summary>
        /// Volne pouzitelny item
        /// </summary>
        public object Tag
        {
          get { return tag; }
          set { tag = value; }
        }

        /// <summary>
        /// Uses the same line format as the .rep parsing in LoadCommandsFromFile but returns a new
        /// table; a missing file gives an empty table.
        /// </summary>
        public static Hashtable GetReplTable(string FileName)
        {
          Hashtable retVal = new Hashtable();
          if (File.Exists(FileName))
          {
            using (StreamReader lines = new StreamReader(FileName))
            {
              retVal.Clear();
              while (!lines.EndOfStream)
              {
                string line = lines.ReadLine();
                // The split is at the first '=', so values may themselves contain '='; for
                // example, "a = b=c" gives key "a" and value "b=c".
                int delimIndex = line.IndexOf('=');
                if (delimIndex >= 0)
                {
                  string key = line.Substring(0, delimIndex).Trim();
                  string value = line.Substring(delimIndex + 1, line.Length - delimIndex - 1).Trim();
                  // Lines without '=' or with an empty key are skipped; a repeated key makes
                  // Hashtable.Add throw ArgumentException.
                  if (key != string.Empty)
                    retVal.Add(key, value);
                }
              }
            }
          }

          return retVal;
        }

        /// <summary>
        /// Zavadi commandy ze souboru
        /// </summary>
        /// <param name="fileName"></param>
        public void LoadCommandsFromFile(string fileName)
        {
          // Commands are cleared even when the script file does not exist, which leaves an empty
          // list.
          commands.Clear();

          //Read replacing file

          string repFileName = fileName + ".rep";
          if (File.Exists(repFileName))
          {
            using (StreamReader lines = new StreamReader(repFileName))
            {
              replaceTable.Clear();
              while (!lines.EndOfStream)
              {
                string line = lines.ReadLine();
                int delimIndex = line.IndexOf('=');
                if (delimIndex >= 0)
                {
                  string key = line.Substring(0, delimIndex).Trim();
                  string value = line.Substring(delimIndex + 1, line.Length - delimIndex - 1).Trim();
                  if (key != string.Empty)
                    replaceTable.Add(key, value);
                }
              }
            }
          }

          if (File.Exists(fileName))
          {
            StringBuilder stBuilder = new StringBuilder();
            string line = string.Empty;
            using (StreamReader lines = new StreamReader(fileName))
            {
              while (!lines.EndOfStream)
              {
                line = lines.ReadLine().Trim();
                if (string.Compare(COMMAND_SEPARATOR, line, true) == 0)
                {
                  // Each separator line closes the current batch, even an empty one, so two
                  // consecutive "go" lines add an empty command.
                  commands.Add(stBuilder.ToString());
                  stBuilder.Length = 0;
                }
                else stBuilder.AppendLine(line);

                // Resetting line leaves it empty after the loop, so the final AppendLine below
                // only adds a blank line to the trailing batch.
                line = string.Empty;
              }

              // Text after the last separator, or a whole script with no separator, becomes the
              // final command.
              if (stBuilder.Length > 0)
              {
                stBuilder.AppendLine(line);
                commands.Add(stBuilder.ToString());
                stBuilder.Length = 0;
              }
            }
          }
        }

        public string ConnectionString
        {
          get { return connectionString; }
          set { connectionString = value; }
        }

        /// <summary>
        /// Spousti cyklicke prikazy ze seznamu
        /// </summary>
        public void ExecuteCommands()
        {
          using (SqlConnection conn = new SqlConnection(connectionString))
          {
            // All batches share this one open connection; an exception stops the loop, and batches
            // already run stay executed.
            conn.Open();
            for (int i = 0; i <= commands.Count - 1; i++)
            {
              
              StringBuilder comm = new StringBuilder(commands[i]);
              if (replaceTable.Count > 0)
              {
                // Replacements are applied in Hashtable enumeration order, which is unspecified,
                // and StringBuilder.Replace is case-sensitive; with overlapping keys the result
                // can depend on that order.
                foreach (string searchString in replaceTable.Keys)
                {
                  comm = comm.Replace(searchString, (string)replaceTable[searchString]);
                }
              }

              using (SqlCommand command = new SqlCommand(comm.ToString(), conn))
              {
                actualCommand = comm.ToString();
                command.ExecuteNonQuery();
              }

              // The index is 1-based; with 4 commands, listeners receive 1/4 through 4/4.
              if (Progress != null) Progress(this, (i + 1), commands.Count);
            }
            conn.Close();
          }
        }

        public string ActualCommand
        {
          get { return actualCommand; } 
        }
  }
  #endregion

  public class SQLInstaller
  {
    
    private DesignerInfrastructure infrastructure;
    public SQLInstaller(DesignerInfrastructure infrastructure)
    {
      this.infrastructure = infrastructure;
    }

    public enum EnumInstallerResult
    {
      OK,
      MissingSQLServer,
      Error
    }

    /// <summary>
    /// True if product version string describes supported SQL version, otherwise false
    /// </summary>
    /// <param name="productVersion">See Microsoft.SqlServer.Management.Smo.Server.Information.VersionString</param>
    /// <returns>True if product version string describes supported SQL version, otherwise false</returns>
    public static bool IsSuportedSQLVersion(string productVersion)
    {
      // Accepts version strings starting with "9", "10" or "11", and an empty string; for example,
      // "10.50.1600" passes and "12.0.2000" does not.
      return (productVersion.StartsWith("9")) || (productVersion == string.Empty) || (productVersion.StartsWith("10")) || (productVersion.StartsWith("11"));
    }

    /// <summary>
    /// Kontroluje nastaveni sekci Databaze a prip shows wizard
    /// </summary>
    public EnumInstallerResult CheckConfig()
    {
      // The result is OK only when both the config section and connection-string section 0 exist;
      // the value of CSCount is not checked.
      EnumInstallerResult retVal = EnumInstallerResult.Error;
      if (infrastructure.ConfigManager.SectionExists("Shop.DatabaseLayer.Config"))
      {
        if (infrastructure.ConfigManager.SectionExists("Shop.DatabaseLayer.ConnectionString.0"))
        {
          retVal = EnumInstallerResult.OK;
        }
        else retVal = EnumInstallerResult.MissingSQLServer;
      }
      else retVal = EnumInstallerResult.MissingSQLServer;

      if (retVal == EnumInstallerResult.MissingSQLServer)
      {
        // When a section is missing, the wizard decides the result: OK if the dialog returns OK,
        // otherwise Error.
        if (ShowWizard()) retVal = EnumInstallerResult.OK; else retVal = EnumInstallerResult.Error;
      }

      return retVal;
    }
   
    /// <summary>
    /// Show Wizard
    /// </summary>
    /// <returns></returns>
    private bool ShowWizard()
    {
      // The wizard is disposed as soon as its modal dialog closes.
      using (Wizard w = new Wizard(infrastructure))
      {
        return (w.ShowDialog() == System.Windows.Forms.DialogResult.OK);
      }
    }
  }
}
