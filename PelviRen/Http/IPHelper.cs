/*
 * Returns the first IPv4 address on any network interface that is up, skipping loopback, in the
 * order the system lists interfaces. When none exists, it returns 127.0.0.1.
 */
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace PelviRen.Http
{
    public class IPHelper
    {
        /// <summary>
        /// 本机IPv4地址,没有网卡地址时返回127.0.0.1
        /// </summary>
        public static string GetClientIP()
        {
            IPAddress address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(p => p.OperationalStatus == OperationalStatus.Up)
                .SelectMany(p => p.GetIPProperties().UnicastAddresses)
                .Select(p => p.Address)
                .FirstOrDefault(p => p.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(p));
            return (address ?? IPAddress.Loopback).ToString();
        }
    }
}
