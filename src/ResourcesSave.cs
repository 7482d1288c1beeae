/*
 * Holds saved coin and nitro counts; a new save starts with 500 coins and no nitro.
 */
using UnityEngine;
using System;

[Serializable]
public class ResourcesSave
{
	public int coinNumber;
	public int nitroNumber;

	public ResourcesSave()
	{
		this.coinNumber = 500;
		this.nitroNumber = 0;
	}

	public ResourcesSave( int newCoinNumber, int newNitroNumber )
	{
		this.coinNumber = newCoinNumber;
		this.nitroNumber = newNitroNumber;
	}
}
