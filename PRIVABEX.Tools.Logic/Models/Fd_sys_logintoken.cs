/*
 * Record of a scan login: a numeric key and the account that signed in.
 */
namespace GalviLio.Service.Models.Data
{
    /// <summary>
    /// 扫码登录记录
    /// </summary>
    public class Fd_sys_logintoken
    {
        public int KID { get; set; }
        public string LoginAccount { get; set; }
    }
}
