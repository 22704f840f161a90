/*
 * Posts form-encoded parameters and returns the response body as a string. The static method takes
 * a full URL and turns any exception into an empty string, while the instance method resolves a
 * relative path against a base address. Neither checks the status code, so an error response's
 * body comes back like a successful one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using System.Net.Http;
using Xamarin.Forms;

namespace RendaTia
{
    public class CallApi
    {
        public CallApi()
        {

        }

        /// <summary>
        /// Parameters are joined in the dictionary's enumeration order, and an empty dictionary
        /// sends an empty body.
        /// </summary>
        public async static Task<string> CallApiPost(string _url, Dictionary<string, string> _parameters)
        {
            try
            {
                var client = new HttpClient();
                String text = string.Empty;
                

                foreach (var t in _parameters)
                {
                    // Each key and value is encoded on its own, e.g. {a=1, b=x&y} gives
                    // "a=1&b=x%26y".
                    text += (text == string.Empty ? string.Empty : "&") + Uri.EscapeDataString(t.Key) + "=" + Uri.EscapeDataString(t.Value);
                }
                // StringContent defaults to a text/plain content type, so the next line replaces
                // it with the form type that matches the encoding.
                HttpContent content = new StringContent(text);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                var response = await client.PostAsync(_url, content);
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                // Any failure, network or HTTP, comes back as an empty string rather than an
                // exception.
                return string.Empty;
            }
           
        }

        /// <summary>
        /// Unlike the static overload, this one lets exceptions reach the caller.
        /// </summary>
        public async Task<string> CallApiPost(string _baseUrl, string _url, Dictionary<string, string> _parameters)
        {
            // A relative _url is resolved against this base by standard URI rules, so a base path
            // without a trailing slash loses its last segment.
            var client = new HttpClient()
            {
                BaseAddress = new Uri(_baseUrl)
            };

            String text = string.Empty;


            foreach (var t in _parameters)
            {
                text += (text == string.Empty ? string.Empty : "&") + Uri.EscapeDataString(t.Key) + "=" + Uri.EscapeDataString(t.Value);
            }
            HttpContent content = new StringContent(text);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            var response = await client.PostAsync(_url, content);
            return await response.Content.ReadAsStringAsync();
            
        }


        

    }
}
