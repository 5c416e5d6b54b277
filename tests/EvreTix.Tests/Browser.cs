/*
 * Test HTTP client for the site's Web Forms pages. Get and Post return a Page with the absolute
 * URL requested, the status, any Location header and the body read as UTF-8. Redirects are not
 * followed, so tests see them as a status and a Location. Post rebuilds the submission from the
 * page's HTML with regular expressions, keeping hidden fields such as the view state, and Login
 * uses Post on the sign-in form.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace EvreTix.Tests
{
    public class Page
    {
        /// <summary>
        /// Post resolves the form's action against this URL.
        /// </summary>
        public Uri Url;
        public HttpStatusCode Status;
        public string Location;
        public string Html;
    }

    /// <summary>
    /// Keeps cookies and posts a page's form back as a browser does: every field with its current
    /// value, the view state included, and the changed or added fields on top.
    /// </summary>
    public class Browser
    {
        private readonly HttpClient client;

        public Browser(string baseUrl)
        {
            // The cookie container carries the session cookie from sign-in to later requests;
            // AllowAutoRedirect false keeps redirects visible.
            HttpClientHandler handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            client = new HttpClient(handler) { BaseAddress = new Uri(baseUrl) };
        }

        public Page Get(string url)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, url));
        }

        /// <summary>
        /// Posts the page's form with pairs of name and value; a name given here replaces the
        /// form's values of that name, and may be given more than once.
        /// </summary>
        public Page Post(Page page, params string[] pairs)
        {
            List<KeyValuePair<string, string>> form = Form(page.Html);
            for (int i = 0; i < pairs.Length; i += 2)
            {
                // Every old value of a given name is removed before any new one is added, so a
                // name repeated in pairs posts all of its given values.
                form.RemoveAll(f => f.Key == pairs[i]);
            }
            for (int i = 0; i < pairs.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(pairs[i], pairs[i + 1]));
            }
            // Uses the first form tag's action, resolved against the page URL: an action of
            // X.aspx?id=1 on /manage/a/B.aspx posts to /manage/a/X.aspx?id=1.
            Uri action = new Uri(page.Url, Attr(Regex.Match(page.Html, "<form[^>]*>").Value, "action"));
            return Send(new HttpRequestMessage(HttpMethod.Post, action) { Content = new FormUrlEncodedContent(form) });
        }

        public Page Login(string user, string password)
        {
            return Post(Get("/manage/Login.aspx"), "txtName", user, "txtPassword", password, "btnLogin", "登录");
        }

        private Page Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = client.SendAsync(request).Result;
            return new Page
            {
                Url = request.RequestUri.IsAbsoluteUri ? request.RequestUri : new Uri(client.BaseAddress, request.RequestUri),
                Status = response.StatusCode,
                Location = response.Headers.Location == null ? null : response.Headers.Location.ToString(),
                Html = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result)
            };
        }

        public static string Attr(string tag, string name)
        {
            // Only double-quoted attributes that follow whitespace are found, so any other form
            // gives null; the value is HTML-decoded, so &amp; becomes &.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>
        /// The fields that a browser would post from the page as it stands.
        /// </summary>
        public static List<KeyValuePair<string, string>> Form(string html)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>"))
            {
                string type = Attr(m.Value, "type") ?? "text";
                string name = Attr(m.Value, "name");
                bool check = type == "checkbox" || type == "radio";
                // Untyped inputs count as text. Submit and button inputs are dropped, so only a
                // button named in Post is sent. Checkboxes and radios count only when the tag
                // contains checked, and they post on when they have no value.
                if (name != null && type != "submit" && type != "button" && (!check || m.Value.Contains("checked")))
                {
                    form.Add(new KeyValuePair<string, string>(name, Attr(m.Value, "value") ?? (check ? "on" : "")));
                }
            }
            foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                MatchCollection options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>");
                List<string> values = new List<string>();
                foreach (Match o in options)
                {
                    if (o.Value.Contains("selected"))
                    {
                        values.Add(Attr(o.Value, "value"));
                    }
                }
                // With no option marked selected, a single-choice select posts its first option as
                // browsers do, and a multiple one posts nothing.
                if (values.Count == 0 && options.Count > 0 && !m.Groups[1].Value.Contains("multiple"))
                {
                    values.Add(Attr(options[0].Value, "value"));
                }
                values.ForEach(v => form.Add(new KeyValuePair<string, string>(Attr(m.Value, "name"), v)));
            }
            foreach (Match m in Regex.Matches(html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                // Leading line breaks are trimmed because browsers drop the one right after the
                // opening tag, and the text is HTML-decoded.
                form.Add(new KeyValuePair<string, string>(Attr(m.Groups[1].Value, "name"), WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'))));
            }
            // Fields are grouped as inputs, then selects, then textareas, not in document order.
            return form;
        }
    }
}
