/*
 * Two ways of producing the ConnectionInfo that XtreamClient needs: from three separate values, or
 * by parsing them out of an M3U playlist url. Both check their input only in Create, so
 * constructing a factory never fails.
 */
using System;
using System.Linq;
using Xtream.Client.XtreamConnectionInfo;

namespace Xtream.Client
{
    /// <summary>
    /// Connection settings typed as server, username and password.
    /// </summary>
    public class XtBasicConnectionFactory : IXtConnectionFactory
    {
        readonly string server, username, password;

        public XtBasicConnectionFactory(string server, string username, string password)
        {
            this.server = server;
            this.username = username;
            this.password = password;
        }

        public ConnectionInfo Create()
        {
            // Only the server is checked; a null username or password passes through and later
            // makes Uri.EscapeDataString throw in XtreamClient.BuildUrl.
            if (string.IsNullOrWhiteSpace(server))
                throw new ArgumentException("The server is empty.");
            return new ConnectionInfo(server, username, password);
        }
    }

    /// <summary>
    /// Connection settings read from an Xtream M3U url: {server}/get.php?username=U&amp;password=P&amp;...
    /// </summary>
    public class XtM3uConnectionFactory : IXtConnectionFactory
    {
        readonly string m3uUrl;

        public XtM3uConnectionFactory(string m3uUrl) => this.m3uUrl = m3uUrl;

        public ConnectionInfo Create()
        {
            if (!Uri.TryCreate(m3uUrl, UriKind.Absolute, out Uri uri))
                throw new ArgumentException("The M3U url is not an absolute url.");
            // Parameters without '=' are dropped. Splitting into at most two parts keeps any '='
            // inside a value. Values are unescaped, but '+' is not turned into a space, and keys
            // are case-sensitive.
            var query = uri.Query.TrimStart('?').Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2).ToLookup(p => p[0], p => Uri.UnescapeDataString(p[1]));
            // With a repeated key the first value wins.
            string username = query["username"].FirstOrDefault(), password = query["password"].FirstOrDefault();
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                throw new ArgumentException("The M3U url holds no username and password.");
            return new ConnectionInfo(uri.GetLeftPart(UriPartial.Authority), username, password);
        }
    }
}
