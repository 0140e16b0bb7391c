/*
 * Serializable data for one level: its objective text, cash reward, target count and sniper flag.
 * It has getters for the first three and a nested record for head-shot goals.
 */
using System;
using UnityEngine;
namespace lansaLor
{
	[Serializable]
		public class Level
		{
			public int getTarget()
			{
				return target;
			}
				public string getObjective()
			{
				return objective;
			}

			public int getReward()
			{
				return reward;
			}

		[Serializable]
		public class TargetAchievement
		{
			public bool canTakeHeadShots;
			public int headShots;
		}

			public string objective;
			public int reward;
				public int target;
			public bool isSniperLevel;
	}
}
