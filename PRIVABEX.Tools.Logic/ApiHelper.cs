using System.Collections.Generic;
using System.Text;
using PelviRen.Http;
using PelviRen.Common.Extension;

namespace PRIVABEX.Tools.Logic
{
    public class ApiHelper
    {

        /// <summary>
        /// 获取URL返回的数据
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetJson(string url)
        {
            HttpHelper httpHelper = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = url,//URL
                Method = "GET",//可选项 GET/POST
                ContentType = "application/json; charset=utf-8",//返回类型    可选项有default、text、html、xml、json和image
                Encoding = Encoding.UTF8,
                PostEncoding = Encoding.UTF8
            };

            // The body is read as a JsonResponse wrapper and only its Data member is returned. A
            // body that does not parse, or a reply without data, gives null.
            JsonResponse response = httpHelper.GetHtml(item).Html.GetModelByJson<JsonResponse>();
            return  response?.Data?.ToString();
        }
        /// <summary>
        /// 获取URL返回的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <returns></returns>
        public static T GetJson<T>(string url)
        {
            HttpHelper httpHelper = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = url,//URL
                Method = "GET",//可选项 GET/POST
                ContentType = "application/json; charset=utf-8",//返回类型    可选项有default、text、html、xml、json和image
                Encoding = Encoding.UTF8,
                PostEncoding = Encoding.UTF8
            };
            JsonResponse response = httpHelper.GetHtml(item).Html.GetModelByJson<JsonResponse>();
            // A body that does not parse, or null Data, becomes default(T), which for reference
            // types is null; callers such as CheckIsFollow rely on this.
            if (response == null || response.Data.IsNull())
            {
                return default(T);
            }
            // Data is converted to JSON a second time so it can be bound to T.
            return response.Data.GetModelByJson<T>();
        }



        /// <summary>
        /// 请求URL
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postdata"></param>
        /// <returns></returns>
        public static string PostJson(string url, Dictionary<string, object> postdata)
        {
            HttpHelper httpHelper = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = url,//URL
                Method = "POST",//可选项 GET/POST
                ContentType = "application/json; charset=utf-8",//返回类型    可选项有default、text、html、xml、json和image
                Encoding = Encoding.UTF8,
                PostEncoding = Encoding.UTF8
            };
            // Every POST wraps the caller's dictionary in a JsonRequest carrying the app type and
            // version. It returns the raw body, not the unwrapped Data.
            var request = new JsonRequest()
            {
                AppId = "",
                Data = postdata,
                AppName = "123",
                AppType = "5",
                AppVersion = ConfigValue.AppVersion
            };

            item.Postdata = request.ToJsonString();
            return httpHelper.GetHtml(item).Html;
        }
    }
}
