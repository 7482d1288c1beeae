/*
 * Holds one stage's lock flag and its best and last scores; both constructors leave the stage
 * locked.
 */
using UnityEngine;
using System;


[Serializable]
public class StageSave
{
	public bool isLock;
	public int stageBestScore;
	public int stageLastScore;

	public StageSave()
	{
		this.isLock = true;
		this.stageBestScore = 0;
		this.stageLastScore = 0;
	}

	public StageSave( int bScore, int lScore )
	{
		this.isLock = true;
		this.stageBestScore = bScore;
		this.stageLastScore = lScore;
	}
}
