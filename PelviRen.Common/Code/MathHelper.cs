using System;

namespace PelviRen.Common.Code
{
    public static class MathHelper
    {
        /// <summary>
        /// 精确小数位数的四舍五入运算
        /// </summary>
        /// <param name="value">被计算数值</param>
        /// <param name="precision">精确小数位数</param>
        /// <returns></returns>
        public static decimal Rounded(this decimal value, int precision)
        {
            // AwayFromZero rounds a midpoint up in size, so 2.345 at precision 2 gives 2.35 and
            // -2.345 gives -2.35.
            return Math.Round(value, precision, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 只舍不入的计算
        /// </summary>
        /// <param name="value">被计算数值</param>
        /// <param name="precision">精确小数位数</param>
        /// <returns></returns>
        public static decimal Floor(this decimal value,int precision)
        {
            // Math.Pow works in double, so 10^precision is cast back to decimal; precision 2 gives
            // a scale of 100.
            decimal scale = (decimal)Math.Pow(10, precision);   //通过幂指数函数来设置精确位数
            // For example, 3.789 at precision 2 becomes 378.9, floors to 378 and returns 3.78; a
            // negative value moves down, so -3.781 gives -3.79.
            return Math.Floor(value * scale) / scale;
        }

        /// <summary>
        /// 只入不舍的计算
        /// </summary>
        /// <param name="value">被计算数值</param>
        /// <param name="precision">精确小数位数</param>
        /// <returns></returns>
        public static decimal Ceiling(this decimal value,int precision)
        {
            decimal scale = (decimal)Math.Pow(10, precision);   //通过幂指数函数来设置精确位数
            // For example, 3.781 at precision 2 becomes 378.1, rounds up to 379 and returns 3.79.
            return Math.Ceiling(value * scale) / scale;
        }
    }
}
