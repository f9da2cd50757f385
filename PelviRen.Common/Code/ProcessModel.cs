/*
 * Plain holder for one process snapshot, where setting the working set also fills in a readable
 * memory string.
 */
namespace PelviRen.Common.Code
{
    public class ProcessModel
    {
        public int Id { get; set; }
        public string MachineName { get; set; }
        public string MainWindowTitle { get; set; }
        public int SessionId { get; set; }
        /// <summary>
        /// When ProcessHelper fills this value, it uses the format yyyy-MM-dd HH:mm:ss.
        /// </summary>
        public string StartTime { get; set; }
        public double TotalMilliseconds { get; set; }
        public string ProcessName { get; set; }
        public string ProcessFullName { get; set; }
        private long _workingset64 = 0;
        public long WorkingSet64 { get {
                return _workingset64;
            }
            set
            {
                // MemUserValue is refreshed only for positive sizes, so zero or a negative size
                // keeps any earlier text.
                if (value > 0)
                {
                    MemUserValue = StringHelper.SizeConvertByByte(value);
                }
                _workingset64 = value;
            } }
        public string MemUserValue { get;set; }
    }
}
