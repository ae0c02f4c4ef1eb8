using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stored puzzles of the Challenge: the stages of Stage that hold level + 1 pieces, as many as
/// a random puzzle of that level.
/// </summary>
public class ChallengeStage : Stage {

	public bool[,] getStageInfo(int level, int num)
	{
		List<int> stageNums = new List<int>();
		for(int k=1; k<=getStageMaxNum(); k++)
		{
			int cnt = 0;
			foreach(bool cell in getStageInfo(k))
			{
				if(cell)	cnt++;
			}
			if(cnt == level + 1)	stageNums.Add(k);
		}
		// 4 つに満たないレベルは先頭に戻る
		return getStageInfo(stageNums[num % stageNums.Count]);
	}
}
