// Small working replacement of Mad Level Manager: levels and groups from a configuration, loading by name, the next level in a group, and completion kept in PlayerPrefs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public class MadLevelConfiguration
	{
		public List<Level> levels = new List<Level>();
		public List<Group> groups = new List<Group>();

		public class Level
		{
			public string name, sceneName, arguments;
			public MadLevel.Type type;
			public int order, groupId;
			public List<string> extensions = new List<string>();
		}

		public class Group
		{
			public int id;
			public string name;
		}

		public Level FindLevelByName(string name)
		{
			return levels.Find(l => l.name == name);
		}

		public Group FindGroupByName(string name)
		{
			return groups.Find(g => g.name == name);
		}
	}

	public static class MadLevel
	{
		public enum Type { Other, Level }

		public static MadLevelConfiguration activeConfiguration;
		public static string currentLevelName, arguments;
		static int extension = -1;

		static MadLevelConfiguration.Level current => activeConfiguration.FindLevelByName(currentLevelName);

		public static string currentGroupName => current == null ? null : activeConfiguration.groups.Find(g => g.id == current.groupId).name;

		public static bool hasExtension => current.extensions.Count > 0;

		public static void LoadLevelByName(string levelName)
		{
			MadLevelConfiguration.Level level = activeConfiguration.FindLevelByName(levelName);
			if (level == null)
			{
				Debug.LogError("There's no level with name '" + levelName + "'");
				return;
			}
			currentLevelName = levelName;
			arguments = level.arguments;
			extension = -1;
			Application.LoadLevel(level.sceneName);
		}

		static MadLevelConfiguration.Level NextInGroup(Type levelType)
		{
			MadLevelConfiguration.Level level = current;
			return activeConfiguration.levels.Where(l => l.groupId == level.groupId && l.type == levelType && l.order > level.order).OrderBy(l => l.order).FirstOrDefault();
		}

		public static bool HasNextInGroup(Type levelType)
		{
			return NextInGroup(levelType) != null;
		}

		public static void LoadNextInGroup(Type levelType)
		{
			LoadLevelByName(NextInGroup(levelType).name);
		}

		public static bool CanContinue()
		{
			return extension + 1 < current.extensions.Count;
		}

		public static void Continue()
		{
			Application.LoadLevel(current.extensions[++extension]);
		}
	}

	public static class MadLevelProfile
	{
		public static void SetCompleted(string levelName, bool completed)
		{
			PlayerPrefs.SetInt("completed " + levelName, completed ? 1 : 0);
		}
	}
}
