/*
 * Keeps shared static user state: an id, a random token and a registration flag.
 */
using System;

namespace PRIVABEX.Tools.UserHelper
{
    public class UserData
    {
        public static string OpenId { get; set; }

        /// <summary>
        /// Set once on first use of the class to a new GUID's 32 hex digits, without dashes.
        /// </summary>
        public static string Token = Guid.NewGuid().ToString().Replace("-", "");

        public static bool IsRegister = false;
    }
}
