/*
 * On player contact, swaps this object for the next node and adds coinAmount coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextNode : MonoBehaviour
{

	public GameObject node;
	public Text score;
	public int coinAmount = 5;

	public void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			gameObject.SetActive(false);
			node.SetActive(true);
			Preferences.Instance.Coins = Preferences.Instance.Coins + coinAmount;

		}

		// Refreshes the label for every collider entering, not only the player.
		score.text = Preferences.Instance.Coins.ToString();
	}
}
