/*
 * Sends one HTTP request described by HttpItem through HttpWebRequest and returns the whole
 * response body as text in HttpResult.Html. Method defaults to GET and both encodings to UTF-8. A
 * body is written only when Postdata is non-empty, so a POST without data sends no body.
 */
using System.IO;
using System.Net;
using System.Text;

namespace PelviRen.Http
{
    /// <summary>
    /// 请求参数
    /// </summary>
    public class HttpItem
    {
        public string URL { get; set; }
        public string Method { get; set; } = "GET";
        public string ContentType { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public Encoding PostEncoding { get; set; } = Encoding.UTF8;
        public string Postdata { get; set; }
    }

    /// <summary>
    /// 请求结果
    /// </summary>
    public class HttpResult
    {
        public string Html { get; set; }
    }

    public class HttpHelper
    {
        /// <summary>
        /// 发送请求并读取返回内容
        /// </summary>
        public HttpResult GetHtml(HttpItem item)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.URL);
            request.Method = item.Method;
            request.ContentType = item.ContentType;
            // The body is encoded with PostEncoding. ContentLength is set before the request
            // stream opens, because it cannot change once writing begins.
            if (!string.IsNullOrEmpty(item.Postdata))
            {
                byte[] data = item.PostEncoding.GetBytes(item.Postdata);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            // GetResponse throws WebException on an error status, so those bodies never reach
            // HttpResult.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), item.Encoding))
            {
                // The body is decoded with item.Encoding whatever charset the server declares.
                return new HttpResult { Html = reader.ReadToEnd() };
            }
        }
    }
}
