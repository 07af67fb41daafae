// Stand-in for the FTP access of the shop's hosting: a small FTP server (RFC 959, passive and active
// data connections, binary transfers) over the hosting folder, on 127.0.0.1. The exchange client
// (Quaretix.InShop.DataTransfer's FtpClient over FtpWebRequest) uploads the packed data and downloads packages through it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ShopWebServices
{
	sealed class FtpServer
	{
		readonly Settings settings;
		readonly HostingFolder folder;
		readonly TcpListener listener;

		public FtpServer(Settings settings, HostingFolder folder)
		{
			this.settings = settings;
			this.folder = folder;
			listener = new TcpListener(IPAddress.Loopback, settings.FtpPort);
		}

		public void Start()
		{
			listener.Start();
			Thread thread = new Thread(() =>
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Thread session = new Thread(() => new FtpSession(this, client).Run());
					session.IsBackground = true;
					session.Start();
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		sealed class FtpSession
		{
			readonly FtpServer server;
			readonly TcpClient client;
			StreamReader reader;
			StreamWriter writer;
			string user;
			bool loggedIn;
			string cwd;
			TcpListener passive;
			IPEndPoint active;

			public FtpSession(FtpServer server, TcpClient client)
			{
				this.server = server;
				this.client = client;
				cwd = server.folder.Root;
			}

			HostingFolder Folder { get { return server.folder; } }

			void Reply(string line)
			{
				writer.Write(line + "\r\n");
				writer.Flush();
			}

			public void Run()
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					reader = new StreamReader(stream, new UTF8Encoding(false));
					writer = new StreamWriter(stream, new UTF8Encoding(false));
					Reply("220 Shop FTP stand-in ready");
					string line;
					try
					{
						while ((line = reader.ReadLine()) != null)
						{
							int space = line.IndexOf(' ');
							string command = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
							string argument = space < 0 ? string.Empty : line.Substring(space + 1);
							if (command == "QUIT")
							{
								Reply("221 Bye");
								break;
							}
							try
							{
								Handle(command, argument);
							}
							catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
							{
								Reply("550 " + e.Message.Replace("\r", " ").Replace("\n", " "));
							}
						}
					}
					catch (IOException)
					{
					}
					if (passive != null)
						passive.Stop();
				}
			}

			void Handle(string command, string argument)
			{
				switch (command)
				{
					case "USER":
						user = argument;
						loggedIn = false;
						Reply("331 Password required");
						return;
					case "PASS":
						loggedIn = Settings.Check(server.settings.FtpUsers, user, argument);
						Reply(loggedIn ? "230 Logged in" : "530 Login incorrect");
						return;
					case "NOOP":
						Reply("200 OK");
						return;
				}
				if (!loggedIn)
				{
					Reply("530 Not logged in");
					return;
				}
				switch (command)
				{
					case "SYST": Reply("215 UNIX Type: L8"); break;
					case "FEAT": Reply("211-Features:\r\n SIZE\r\n MDTM\r\n EPSV\r\n211 End"); break;
					case "OPTS": Reply("200 OK"); break;
					// TYPE, MODE and STRU get 200 whatever their argument, and no path changes the
					// bytes sent, so a TYPE A transfer goes out as binary too; RFC 959 has the
					// server translate line ends for ASCII type.
					case "TYPE":
					case "MODE":
					case "STRU":
						Reply("200 OK");
						break;
					case "PWD":
					case "XPWD":
						Reply("257 \"" + Folder.ToVirtual(cwd) + "\" is the current directory");
						break;
					case "CWD":
					case "XCWD":
						ChangeDirectory(Folder.Resolve(cwd, argument));
						break;
					case "CDUP":
						ChangeDirectory(Folder.Resolve(cwd, ".."));
						break;
					case "PASV":
					case "EPSV":
						if (passive != null)
							passive.Stop();
						passive = new TcpListener(IPAddress.Loopback, 0);
						passive.Start();
						active = null;
						int port = ((IPEndPoint)passive.LocalEndpoint).Port;
						Reply(command == "PASV"
							? "227 Entering Passive Mode (127,0,0,1," + (port >> 8) + "," + (port & 255) + ")"
							: "229 Entering Extended Passive Mode (|||" + port + "|)");
						break;
					case "PORT":
						int[] n = argument.Split(',').Select(int.Parse).ToArray();
						active = new IPEndPoint(IPAddress.Parse(n[0] + "." + n[1] + "." + n[2] + "." + n[3]), n[4] * 256 + n[5]);
						if (!IPAddress.IsLoopback(active.Address))
						{
							active = null;
							Reply("501 Only loopback data connections");
							break;
						}
						Reply("200 PORT command successful");
						break;
					case "NLST":
					case "LIST":
						List(command, argument);
						break;
					case "SIZE":
						string sized = Folder.Resolve(cwd, argument);
						if (!File.Exists(sized))
							Reply("550 No such file");
						else
							Reply("213 " + new FileInfo(sized).Length);
						break;
					case "MDTM":
						string dated = Folder.Resolve(cwd, argument);
						if (!File.Exists(dated))
							Reply("550 No such file");
						else
							Reply("213 " + File.GetLastWriteTimeUtc(dated).ToString("yyyyMMddHHmmss"));
						break;
					case "MKD":
					case "XMKD":
						string made = Folder.Resolve(cwd, argument);
						if (Directory.Exists(made) || File.Exists(made))
						{
							Reply("550 Already exists");
							break;
						}
						Directory.CreateDirectory(made);
						Reply("257 \"" + Folder.ToVirtual(made) + "\" created");
						break;
					case "RMD":
						Directory.Delete(Folder.Resolve(cwd, argument));
						Reply("250 Removed");
						break;
					case "DELE":
						string deleted = Folder.Resolve(cwd, argument);
						if (!File.Exists(deleted))
						{
							Reply("550 No such file");
							break;
						}
						File.Delete(deleted);
						Reply("250 Deleted");
						break;
					case "RETR":
						string source = Folder.Resolve(cwd, argument);
						if (!File.Exists(source))
						{
							Reply("550 No such file");
							break;
						}
						Transfer(data =>
						{
							using (FileStream file = File.OpenRead(source))
								file.CopyTo(data);
						});
						break;
					case "STOR":
						string target = Folder.Resolve(cwd, argument);
						if (!Directory.Exists(Path.GetDirectoryName(target)))
						{
							Reply("550 No such directory");
							break;
						}
						Transfer(data =>
						{
							using (FileStream file = File.Create(target))
								data.CopyTo(file);
						});
						break;
					default:
						Reply("502 Command not implemented");
						break;
				}
			}

			void ChangeDirectory(string path)
			{
				if (!Directory.Exists(path))
				{
					Reply("550 No such directory");
					return;
				}
				cwd = path;
				Reply("250 Directory changed to " + Folder.ToVirtual(cwd));
			}

			void List(string command, string argument)
			{
				string[] options = argument.Split(' ').Where(a => a.StartsWith("-")).ToArray();
				string path = string.Join(" ", argument.Split(' ').Where(a => !a.StartsWith("-")));
				string dir = Folder.Resolve(cwd, path);
				if (!Directory.Exists(dir))
				{
					Reply("550 No such directory");
					return;
				}
				StringBuilder listing = new StringBuilder();
				foreach (string entry in Directory.GetFileSystemEntries(dir).OrderBy(e => e, StringComparer.Ordinal))
				{
					string name = Path.GetFileName(entry);
					if (command == "NLST")
						listing.Append(name).Append("\r\n");
					else if (Directory.Exists(entry))
						listing.Append("drwxr-xr-x 1 owner group 0 " + Directory.GetLastWriteTime(entry).ToString("MMM dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) + " " + name + "\r\n");
					else
						listing.Append("-rw-r--r-- 1 owner group " + new FileInfo(entry).Length + " " + File.GetLastWriteTime(entry).ToString("MMM dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) + " " + name + "\r\n");
				}
				byte[] bytes = Encoding.UTF8.GetBytes(listing.ToString());
				Transfer(data => data.Write(bytes, 0, bytes.Length));
			}

			/// <summary>Opens the data connection (passive or active), runs the transfer, closes it.</summary>
			void Transfer(Action<Stream> work)
			{
				if (passive == null && active == null)
				{
					Reply("425 Use PASV or PORT first");
					return;
				}
				Reply("150 Opening data connection");
				TcpClient data;
				if (passive != null)
				{
					data = passive.AcceptTcpClient();
					passive.Stop();
					passive = null;
				}
				else
				{
					data = new TcpClient();
					data.Connect(active);
					active = null;
				}
				using (data)
				using (NetworkStream stream = data.GetStream())
					work(stream);
				Reply("226 Transfer complete");
			}
		}
	}
}
