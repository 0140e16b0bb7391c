// Stand-in for the first-person kit's player, written from its callers: hit points that hits lower.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100f;

	/// <summary>Lowers hitPoints, not below 0, shows them, and has the game checked at 0.</summary>
	public void ApplyDamage(float damage, Transform attacker, bool silent)
	{
		hitPoints = hitPoints > damage ? hitPoints - damage : 0f;
		FindObjectOfType<GameplayController>().SetPlayerHealth(hitPoints);
		if (hitPoints <= 0)
			GameManager.instance.CheckGameStatus();
	}
}
