using UnityEngine;
using UnityEngine.UI;

public class EnergyPanel : MonoBehaviour {
	public Text amountText;
	public Text timeText;

	public void updateEnergyAmountDisplay () {
		amountText.text = GameState.instance.me.energy + "/" + GameState.instance.me.energyCapacity;
	}

	/// <summary>
	/// mm:ss to the next energy, or FULL when there is nothing to wait for.
	/// </summary>
	public void updateEnergyTickDisplay (int secondsToNextEnergy) {
		if (GameState.instance.me.energy >= GameState.instance.me.energyCapacity) {
			timeText.text = Language.Get ("FULL");
		} else {
			int seconds = Mathf.Max (0, secondsToNextEnergy);
			timeText.text = string.Format ("{0:00}:{1:00}", seconds / 60, seconds % 60);
		}
	}
}
