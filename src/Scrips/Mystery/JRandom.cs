/*
 * Draws distinct random integers from 0 to totalNum-1 by rerolling until an unused value appears,
 * with used values tracked in a boolean array. The string overload adds offset to each value, so
 * totalNum 5 with offset 1 yields values among "1" to "5".
 */
using UnityEngine;

public class JRandom
{

	public int[] getRandoms(int totalNum,int count){
		int[] returnVal = new int[count];
		bool[] isUse = new bool[totalNum];
		int count2 = 0;
		int randNum = -1;
		// The loop ends only once count distinct values are found, so count must not exceed
		// totalNum.
		while(true){
			randNum = Random.Range(0,totalNum);
			if(!isUse[randNum]){
				isUse[randNum] = true;
				returnVal[count2] = randNum;
				count2++;
				if(count2==count){
					break;
				}
			}
		}
		return returnVal;
	}

	public string[] getRandoms(int totalNum,int count,int offset){
		string[] returnVal = new string[count];
		bool[] isUse = new bool[totalNum];
		int count2 = 0;
		int randNum = -1;
		while(true){
			randNum = Random.Range(0,totalNum);
			if(!isUse[randNum]){
				isUse[randNum] = true;
				returnVal[count2] = (randNum+offset).ToString();
				count2++;
				if(count2==count){
					break;
				}
			}
		}
		return returnVal;
	}
}
