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

        public async static Task<string> CallApiPost(string _url, Dictionary<string, string> _parameters)
        {
            try
            {
                var client = new HttpClient();
                String text = string.Empty;
                

                foreach (var t in _parameters)
                {
                    // Pairs are joined without encoding each part first, e.g. {a=1, b=2} gives
                    // "a=1&b=2".
                    text += (text == string.Empty ? string.Empty : "&") + t.Key + "=" + t.Value;
                }
                // This escapes the whole string at once, so '&' or '=' inside a value still splits
                // the pair.
                text = Uri.EscapeUriString(text);
                HttpContent content = new StringContent(text);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                var response = client.PostAsync(_url, content);
                // Blocks on the result instead of awaiting it, so this method runs synchronously
                // despite being async.
                var result = ((object)response.Result.Content.ReadAsStringAsync().Result).ToString();
                return result;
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
            var client = new HttpClient()
            {
                BaseAddress = new Uri(_baseUrl)
            };

            String text = string.Empty;


            foreach (var t in _parameters)
            {
                text += (text == string.Empty ? string.Empty : "&") + t.Key + "=" + t.Value;
            }
            text = Uri.EscapeUriString(text);
            HttpContent content = new StringContent(text);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            var response = client.PostAsync(_url, content);
            var result = ((object)response.Result.Content.ReadAsStringAsync().Result).ToString();
            return result;
            
        }


        

    }
}
