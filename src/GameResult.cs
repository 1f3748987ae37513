/*
 * Holds one run's counts, score and new-best flag for the scene.
 */
using UnityEngine;

public class GameResult
{
	public int floor;
	public int jumpBonus;
	public int coin;
	public int score;

	public bool isNewBest;

    public int follower;
}
