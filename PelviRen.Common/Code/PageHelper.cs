/*
 * Turns a one-based page number and a page size into the count of items to skip.
 */
namespace PelviRen.Common.Code
{
    public class PageHelper
    {
        public static int SkipNum(int page,int limit)
        {
            return  (page - 1) * limit;
        }

    }
}
