// Stand-in for the maker's NetWrixLib: the Windows Task Scheduler wrapper.
// One task per job name is kept as a key=value file (in NSM_TASKS_DIR if set, else the
// local application-data folder). Nothing is ever run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NetWrixLib.TaskScheduler;

namespace NetWrixLib.TaskScheduler
{
	public abstract class Trigger
	{
	}

	public class StartableTrigger : Trigger
	{
		public int IntervalMinutes;
		public int DurationMinutes;

		public StartableTrigger(int intervalMinutes, int durationMinutes)
		{
			IntervalMinutes = intervalMinutes;
			DurationMinutes = durationMinutes;
		}
	}
}

namespace NetWrixLib
{
	public static class CScheduledTaskMaster
	{
		static string jobName = "Task";

		public static void SetJobName(string name)
		{
			jobName = name;
		}

		static string GetTaskFilePath()
		{
			string dir = Environment.GetEnvironmentVariable("NSM_TASKS_DIR");
			if (string.IsNullOrEmpty(dir))
				dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NetWrixLib", "Tasks");
			return Path.Combine(dir, CEventLog.SafeFileName(jobName) + ".task");
		}

		public static bool SetScheduledTaskInfo(string arguments, bool enabled, string user, string password,
			DateTime start, int intervalMinutes, int durationMinutes, ref string error)
		{
			if (user == null || user.Trim().Length == 0)
			{
				error = "The account name is empty: the Task Scheduler needs the account the task runs as.";
				return false;
			}
			string[] lines = new string[] {
				"job=" + jobName,
				"arguments=" + arguments,
				"enabled=" + (enabled ? "true" : "false"),
				"user=" + user,
				"start=" + start.ToString("o", CultureInfo.InvariantCulture),
				"interval=" + intervalMinutes.ToString(CultureInfo.InvariantCulture),
				"duration=" + durationMinutes.ToString(CultureInfo.InvariantCulture)
			};
			try
			{
				string path = GetTaskFilePath();
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllLines(path, lines);
			}
			catch (Exception ex)
			{
				error = ex.Message;
				return false;
			}
			error = string.Empty;
			return true;
		}

		public static bool IsCreated
		{
			get { return File.Exists(GetTaskFilePath()); }
		}

		public static bool Disabled
		{
			get { return IsCreated && !GetTaskSheduledStatus(); }
		}

		public static string GetCmdLineParameters()
		{
			Dictionary<string, string> task = Load();
			return task != null && task.ContainsKey("arguments") ? task["arguments"] : string.Empty;
		}

		public static bool GetTaskSheduledStatus()
		{
			Dictionary<string, string> task = Load();
			return task != null && task.ContainsKey("enabled") && task["enabled"] == "true";
		}

		public static List<Trigger> GetTaskTriggersList()
		{
			List<Trigger> list = new List<Trigger>();
			Dictionary<string, string> task = Load();
			if (task != null)
				list.Add(new StartableTrigger(GetInt(task, "interval"), GetInt(task, "duration")));
			return list;
		}

		// There are no Task Scheduler property pages to show here.
		public static bool ShowPages()
		{
			return false;
		}

		static Dictionary<string, string> Load()
		{
			string path = GetTaskFilePath();
			if (!File.Exists(path))
				return null;
			Dictionary<string, string> task = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					task[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			return task;
		}

		static int GetInt(Dictionary<string, string> task, string key)
		{
			int value = 0;
			if (task.ContainsKey(key))
				int.TryParse(task[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			return value;
		}
	}
}
