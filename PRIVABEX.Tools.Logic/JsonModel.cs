/*
 * Envelope types for calls to the service. A request carries the app's id, name, type and version
 * next to its payload in Data, and a response returns its payload in Data.
 */
namespace PRIVABEX.Tools.Logic
{
    /// <summary>
    /// 服务返回的包装,数据在Data中
    /// </summary>
    public class JsonResponse
    {
        public object Data { get; set; }
    }

    /// <summary>
    /// 提交到服务的包装
    /// </summary>
    public class JsonRequest
    {
        public string AppId { get; set; }
        public object Data { get; set; }
        public string AppName { get; set; }
        public string AppType { get; set; }
        public string AppVersion { get; set; }
    }
}
