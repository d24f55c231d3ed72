/*
 * Decides whether a URL is reachable in three steps and stops at the first failure. A non-virtual
 * network interface must be up, the host must answer a ping within 300 ms, and an HTTP request for
 * the URL must return 200 OK within one second.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Lib.Common.Helper
{
    public static class UrlConnectionCheck
    {
        public static bool IsUrlCanBeAccess(string url)
        {
            if (!IsNetworkAvailable(0))
                return false;
            var ping = new Ping();
            // The host may be a name or an IP address. The ping waits at most 300 ms.
            PingReply reply;
            try
            {
                // Only PingException is caught, so a UriFormatException from a relative or
                // malformed url reaches the caller.
                reply = ping.Send(new Uri(url).Host, 300);
            }
            catch (PingException)
            {
                return false;
            }
            if (reply != null)
            {
                if (reply.Status != IPStatus.Success)
                    return false;
            }
            if (!RemoteFileExists(url))
                return false;
            return true;
        }

        private static bool IsNetworkAvailable(long minimumSpeed)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
                return false;

            // With minimumSpeed 0, every interface passes the speed test. Interfaces whose name or
            // description contains "virtual", in any case, are skipped.
            foreach (var ni in NetworkInterface.GetAllNetworkInterfaces())
                if (ni.OperationalStatus == OperationalStatus.Up &&
                    ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                    ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                    ni.Speed >= minimumSpeed &&
                    ni.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0 &&
                    ni.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0 &&
                    !ni.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        private static bool RemoteFileExists(string url)
        {
            try
            {
                //Creating the HttpWebRequest
                var request = WebRequest.Create(url);
                request.Timeout = 1000;
                //Getting the Web Response.
                using (var response = request.GetResponse())
                {
                    var httpResponse = response as HttpWebResponse;
                    // A non-HTTP response, such as one for a file URL, is not an HttpWebResponse
                    // and counts as missing. Error status codes throw WebException and end in the
                    // catch.
                    return httpResponse != null && httpResponse.StatusCode == HttpStatusCode.OK;
                }
            }
            catch
            {
                //Any exception will returns false.
                return false;
            }
        }

    }
}
