using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace TimeManager.Tests
{
    /// <summary>
    /// A browser's part against the site started by tools/start.sh: a cookie jar, and postbacks
    /// that send the page's hidden fields back with the given fields and button.
    /// </summary>
    internal sealed class WebSession
    {
        private const string Site = "http://127.0.0.1:8080/";
        private const string Prefix = "ctl00$m_cphContent$";
        private readonly CookieContainer m_cookies = new CookieContainer();
        private readonly HttpClient m_client;
        private readonly List<string[]> m_history = new List<string[]>();

        public WebSession()
        {
            m_client = new HttpClient(new HttpClientHandler { CookieContainer = m_cookies });
        }

        public string Html { get; private set; }
        public string Url { get; private set; }
        public HttpResponseMessage Response { get; private set; }

        public string Alert
        {
            get
            {
                Match match = Regex.Match(Html, @"alert\('((?:[^'\\]|\\.)*)'\)");
                return match.Success ? match.Groups[1].Value : null;
            }
        }

        public WebSession Get(string page)
        {
            return Send(m_client.GetAsync(Site + page).Result);
        }

        /// <summary>Posts the current page back as a click on the control named button.</summary>
        public WebSession Click(string button, params string[] fields)
        {
            Dictionary<string, string> form = HiddenFields();
            for (int i = 0; i < fields.Length; i += 2)
            {
                form[fields[i].StartsWith("__") ? fields[i] : Prefix + fields[i]] = fields[i + 1];
            }
            if (button != null)
            {
                form[Prefix + button] = "x";
            }
            return Send(m_client.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>Posts the current page back as the control target raising a postback event.</summary>
        public WebSession PostBack(string target, string argument, params string[] fields)
        {
            List<string> all = new List<string>(fields) { "__EVENTTARGET", Prefix + target, "__EVENTARGUMENT", argument };
            return Click(null, all.ToArray());
        }

        public WebSession SignIn(string email, string password)
        {
            return Get("Login.aspx").Click("m_btnSignin", "m_txtEmail", email, "m_txtPassword", password);
        }

        /// <summary>Drops the session cookie, as when the session has expired on the site.</summary>
        public WebSession ExpireSession()
        {
            foreach (Cookie cookie in m_cookies.GetCookies(new System.Uri(Site)))
            {
                cookie.Expired = true;
            }
            return this;
        }

        /// <summary>Goes back the given number of pages without asking the site, as a browser's back button.</summary>
        public WebSession Back(int pages)
        {
            string[] page = m_history[m_history.Count - 1 - pages];
            Url = page[0];
            Html = page[1];
            return this;
        }

        private Dictionary<string, string> HiddenFields()
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match match in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form[match.Groups[1].Value] = WebUtility.HtmlDecode(match.Groups[2].Value);
            }
            return form;
        }

        private WebSession Send(HttpResponseMessage response)
        {
            Response = response;
            Url = response.RequestMessage.RequestUri.ToString();
            Html = response.Content.ReadAsStringAsync().Result;
            m_history.Add(new[] { Url, Html });
            return this;
        }
    }
}
