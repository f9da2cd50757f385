/*
 * Builds order identifiers from a local timestamp, a two-character business ID, a two-character
 * business code and six random digits.
 */
using System;

namespace PelviRen.Common.Code
{
    public static class OrderHelper
    {
        private static readonly object objlock=new object();
        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="businessCode"></param>
        /// <param name="businessID"></param>
        /// <returns></returns>
        public static string GetOrderID(string businessCode, string businessID=null)
        {
            // The timestamp has 14 characters at one-second resolution, so IDs made within the
            // same second differ only by their random parts.
            string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");

            //业务代码必须（用来区分订单）
            string businesscode = string.Empty;
            // A blank business code gives an empty string instead of an ID.
            if(!string.IsNullOrWhiteSpace(businessCode))
            {
                // Both codes are forced to exactly two characters: "ABC" becomes "AB" and "7"
                // becomes "07".
                if (businessCode.Length > 2)
                {
                    businesscode = businessCode.Substring(0, 2);
                }
                else
                {
                    businesscode = businessCode.PadLeft(2,'0');
                }
            }
            else
            {
                return string.Empty;
            }

            string businessid = string.Empty;
            lock (objlock)
            {
                //非必须的业务ID，没有则随机生成。
                if (!string.IsNullOrWhiteSpace(businessID))
                {
                    if (businessID.Length > 2)
                    {
                        businessid = businessID.Substring(0, 2);
                    }
                    else
                    {
                        businessid = businessID.PadLeft(2,'0');
                    }
                }
                else
                {
                    // RandomHelper.Next excludes its max, so this gives 00 to 98.
                    businessid = RandomHelper.Next(0, 99).ToString().PadLeft(2,'0');
                }
            }

            string randomDigits= RandomHelper.Next(0,999999).ToString().PadLeft(6,'0');

            // The ID comes before the code, and the result is always 24 characters, for example
            // timestamp + "07" + "AB" + "004211".
            return  timestamp + businessid + businesscode + randomDigits;
        }
    }
}
