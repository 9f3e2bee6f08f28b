/*
 * Looks up levelValues by index, returning -1 when the array is null.
 */
using UnityEngine;

public class MissionLevels {
	public int[] levelValues;
	public int GetLevelValue(int index)
	{
		if(levelValues != null)
		{
	 	return levelValues[index];
		}
		return (-1);
	}
}
