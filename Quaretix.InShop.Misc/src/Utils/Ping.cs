using System;

namespace Quaretix.Utils
{
	/// <summary>
	/// Test dostupnosti pocitace (ICMP echo), napr. SQL serveru pred pripojenim.
	/// </summary>
	public static class Ping
	{
		/// <summary>
		/// Posle jeden ICMP echo na pocitac host.
		/// </summary>
		/// <param name="host">Jmeno nebo adresa pocitace</param>
		/// <param name="timeout">Na vstupu cekani v ms (0 nebo mene = 1000 ms), na vystupu doba odezvy v ms</param>
		/// <returns>true, kdyz pocitac odpovedel</returns>
		public static bool DoPing(string host, ref int timeout)
		{
			int wait = timeout > 0 ? timeout : 1000;

			try
			{
				using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
				{
					System.Net.NetworkInformation.PingReply reply = ping.Send(host, wait);

					if (reply != null && reply.Status == System.Net.NetworkInformation.IPStatus.Success)
					{
						timeout = (int)reply.RoundtripTime;
						return true;
					}
				}
			}
			catch (Exception)
			{
			}

			return false;
		}
	}
}
