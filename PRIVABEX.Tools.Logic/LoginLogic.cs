/*
 * Runs a QR-code login against the remote API. GetLoginQrCodeUrl stores a fresh token in
 * UserData.Token, and CheckIsFollow and CheckVersion then send it, so they check whichever token
 * was stored last.
 */
using PelviRen.Common.Code;
using PelviRen.Common.Extension;
using PelviRen.Http;
using System;
using GalviLio.Service.Models.Data;
using GalviLio.Service.Models.View;
using PRIVABEX.Tools.UserHelper;

namespace PRIVABEX.Tools.Logic
{
    public class LoginLogic
    {
        /// <summary>
        /// 获取登录二维码
        /// </summary>
        /// <returns></returns>
        public static string GetLoginQrCodeUrl()
        {
            //生成token
            UserData.Token = "codebuilder_" + Guid.NewGuid().ToString().Replace("-", "");
            // The reply's Data member comes back as a string, or null if the body does not parse.
            return  ApiHelper.GetJson(ConfigValue.ApiAddress + "CodeHelper/GetLoginQRCode?token=" + UserData.Token + "&ipadr=" + IPHelper.GetClientIP());
        }


        /// <summary>
        /// 检查是否关注
        /// </summary>
        /// <returns></returns>
        public static Result CheckIsFollow()
        {
            var userobj = ApiHelper.GetJson<Fd_sys_logintoken>(ConfigValue.ApiAddress + "CodeHelper/CheckIsFollow?token=" + UserData.Token);
            // Null means the reply did not parse or had no data, so the check fails with no
            // message.
            if (userobj == null)
            {
                return new Result { IsSucceed = false };
            }
            // KID 0 fails, yet LoginAccount is still passed as the message.
            return new Result { IsSucceed = userobj.KID > 0, Message = userobj.LoginAccount };
        }


        /// <summary>
        /// 验证版本
        /// </summary>
        /// <returns></returns>
        public static VersionView CheckVersion()
        {
            var url = ConfigValue.ApiAddress + "CodeHelper/CheckVersion?token=" + UserData.Token;
            url += "&appVersion=" + ConfigValue.AppVersion + "&openId=" + UserData.OpenId+"&appType=5";

            return ApiHelper.GetJson<VersionView>(url);
        }
    }
}
