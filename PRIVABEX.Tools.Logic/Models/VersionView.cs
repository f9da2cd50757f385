/*
 * Result of a version check: whether a newer version exists, and which one.
 */
namespace GalviLio.Service.Models.View
{
    /// <summary>
    /// 版本检查结果
    /// </summary>
    public class VersionView
    {
        public bool HasNewVersion { get; set; }
        public string NewVersion { get; set; }
    }
}
