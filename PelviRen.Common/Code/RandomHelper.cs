using System;

namespace PelviRen.Common.Code
{
    public class RandomHelper
    {
        /// <summary>
        /// 获取随机对象
        /// </summary>
        private static System.Random rnd = new System.Random(Guid.NewGuid().GetHashCode());

        /// <summary>
        /// 获取范围值
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int Next(int min, int max)
        {
            // The max is exclusive. The shared Random instance is locked, since concurrent calls
            // would corrupt it.
            lock (rnd)
            {
                return rnd.Next(min,max);
            }
        }

        /// <summary>
        /// 最大和最小范围
        /// </summary>
        /// <returns></returns>
        public static int Next()
        {
            // Since max is exclusive, int.MaxValue itself is never returned.
            return Next(int.MinValue, int.MaxValue);
        }

        /// <summary>
        /// 获取GUID
        /// </summary>
        /// <returns></returns>
        public static string GetGuId()
        {
            // The result is 32 uppercase hex characters with no hyphens.
            return Guid.NewGuid().ToString().Replace("-", "").ToUpper();
        }
    }
}
