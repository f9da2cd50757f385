/*
 * Holds static settings used to build requests: a fixed application version and the API address
 * read from configuration.
 */
using PelviRen.Configer;

namespace PRIVABEX.Tools.Logic
{
    public class ConfigValue
    {
        /// <summary>
        /// 应用版本
        /// </summary>
        public static string AppVersion = "1.0.0.1";

        
        /// <summary>
        /// PC端API服务地址
        /// </summary>
        public static string ApiAddress = ConfigHelper.GetConfigToString("ServiceAddress");
    }
}
