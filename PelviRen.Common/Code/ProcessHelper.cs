/*
 * Takes a snapshot of the running processes as ProcessModel entries and caches the list under a
 * fixed key, so repeated calls reuse it.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PelviRen.Common.Code
{
	public class ProcessHelper
	{
		private static readonly string cacheKey = "pelviren_processlist";

		public static List<ProcessModel> GetProList()
		{
			List<ProcessModel> proList = new List<ProcessModel>();
			object proCache = Cache.CacheHelper.Get(cacheKey);
			if (proCache != null)
			{
				// If the cached value is of another type, the as cast returns null.
				return proCache as List<ProcessModel>;
			}
			Process[] processes = Process.GetProcesses();
			foreach (Process pro in processes)
			{
				// Reading MainModule or StartTime can throw for some processes; such a process is
				// skipped without notice, and each Process is disposed either way.
				try
				{
					proList.Add(new ProcessModel()
					{
						Id = pro.Id,
						MachineName = pro.MachineName,
						MainWindowTitle = pro.MainWindowTitle,
						SessionId = pro.SessionId,
						ProcessName = pro.ProcessName,
						ProcessFullName = pro.MainModule.FileName,
						TotalMilliseconds = pro.TotalProcessorTime.TotalMilliseconds,
						StartTime = pro.StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
						WorkingSet64 = pro.WorkingSet64
					});
				}
				catch{}
				finally { pro.Dispose(); }
			}
			// An empty list is not cached, so the next call enumerates the processes again.
			if (proList.Count > 0)
			{
				Cache.CacheHelper.Add(cacheKey, proList, 1, true);
			}
			return proList;
		}
	}
}
