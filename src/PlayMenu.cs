/*
 * A pre-game ability shop shown before each round. Tapping an ability button toggles it; selecting
 * one the player does not own buys one copy with diamonds at once. tempAbilities records those
 * purchases so they can be refunded if the player unticks the ability or closes the menu. Playing
 * spends one energy, uses up one copy of each ticked ability and loads the game scene. showMenu
 * clears selections and purchases every time the menu opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Facebook.MiniJSON;

public class PlayMenu : Menu 
{
	public Text shopTitleText;
	public Text shopDescriptionText;
	
	public RawImage powerupIcon;
	public Text powerupDescription;
	
	public Text playButtonText;
	
	/// <summary>
	/// Maps an ability id to whether it is ticked; a false entry means it was ticked and then
	/// unticked.
	/// </summary>
	public Dictionary<AbilityConfigId, bool> selectedAbilities;
	public AbilityButton[] abilityButtons;
	/// <summary>
	/// Copies bought with diamonds since the menu was last opened, per ability; 0 or a missing key
	/// means there is nothing to refund.
	/// </summary>
	public Dictionary<AbilityConfigId, int> tempAbilities;
	
	/// <summary>
	/// The ability whose description updateLocale translates again; None means nothing has been
	/// tapped yet.
	/// </summary>
	private AbilityConfigId lastSelectedAbility = AbilityConfigId.None;
	
	public override void init()
	{
		base.init();

		selectedAbilities = new Dictionary<AbilityConfigId, bool>();
		tempAbilities = new Dictionary<AbilityConfigId, int>();
	}

	public override void showMenu()
	{
		base.showMenu();
		
		AudioManager.Instance.PlayBgm("japanesewave", 1f, true);

		shopDescriptionText.gameObject.SetActive(true);
		powerupIcon.gameObject.SetActive(false);
		powerupDescription.gameObject.SetActive(false);
		
		lastSelectedAbility = AbilityConfigId.None;
		
		selectedAbilities.Clear();
		tempAbilities.Clear();
		
		foreach (AbilityButton abilityButton in abilityButtons)
		{
			abilityButton.reset();
		}
	}
	
	public void onAbilityButtonClick(AbilityButton abilityButton)
	{
		AbilityConfigId abilityConfigId = abilityButton.abilityConfigId;

		lastSelectedAbility = abilityConfigId;
		
		AbilityConfig config = AbilityCollection.abilityConfigs[abilityConfigId];
		
		//if were tapping on an ability thats active
		if (selectedAbilities.ContainsKey(abilityConfigId) && selectedAbilities[abilityConfigId])
		{
			// Unticking refunds only a copy bought in this session: a temp count of 1 sets the
			// ability to 0, returns config.diamondCost and saves, while an owned copy is simply
			// unticked.
			selectedAbilities[abilityConfigId] = false;
			abilityButton.tickImage.gameObject.SetActive(false);
			
			int tempAbilityCount = getTempAbilityCount(abilityConfigId);
			if (tempAbilityCount > 0)
			{
				setTempAbilityCount(abilityConfigId, tempAbilityCount - 1);
				
				GameState.instance.me.setAbility(abilityConfigId, tempAbilityCount - 1);
				
				GameState.instance.me.setDiamond(GameState.instance.me.diamond + config.diamondCost);
				
				abilityButton.setInventoryCount(tempAbilityCount - 1);
				
				GameState.instance.askedToOverwriteData = false;
				GameState.instance.saveDataToServer(SaveType.Transaction, true);
			}
		}
		else
		{
			// With none owned, the ability is bought and ticked; with any owned, it is only ticked
			// and diamonds stay the same.
			int abilityCount = GameState.instance.me.getAbility(abilityConfigId);
			if (abilityCount == 0)
			{
				//check if user has enough diamonds
				if (GameState.instance.me.diamond >= config.diamondCost)
				{
					selectedAbilities[abilityConfigId] = true;
					abilityButton.tickImage.gameObject.SetActive(true);
					
					GameState.instance.me.setDiamond(GameState.instance.me.diamond - config.diamondCost);
					
					// Setting exactly 1 is right because this branch runs only when the count was
					// 0.
					GameState.instance.me.setAbility(abilityConfigId, 1);
					setTempAbilityCount(abilityConfigId, 1);
					
					abilityButton.setInventoryCount(1);
					
					GameState.instance.askedToOverwriteData = false;
					GameState.instance.saveDataToServer(SaveType.Transaction, true);
				}
				else //if not open buy diamond
				{
					// The ability stays unticked when diamonds are short.
					MenuManager.instance.buyDiamondMenu.showMenu();
				}
			}
			else
			{
				selectedAbilities[abilityConfigId] = true;
				abilityButton.tickImage.gameObject.SetActive(true);
			}
		}
		
		// The description panel switches to the tapped ability whether or not it ended up ticked.
		shopDescriptionText.gameObject.SetActive(false);
		
		powerupIcon.gameObject.SetActive(true);
		GameState.instance.getTexture(powerupIcon, config.textureFileName, true);
			
		powerupDescription.gameObject.SetActive(true);
		powerupDescription.text = config.description;
	}

	public void onPlayButtonClick()
	{
		if (GameState.instance.me.energy > 0)
		{
			// The integer Range excludes its maximum, so the value is 0, 1 or 2, one track each.
			var randomSongNumber = UnityEngine.Random.Range(0, 3);
			switch(randomSongNumber){
			case 0:
				AudioManager.Instance.PlayBgm("enyatotto", 1f, true);
				break;
			case 1:
				AudioManager.Instance.PlayBgm("sushirock", 1f, true);
				break;
			default:
				AudioManager.Instance.PlayBgm("sushicarnival", 1f, true);
				break;
			}
			
			// decrease energy unless the tutorial is running
			if (!TutorialManager.instance.tutorialActive)
			{
				GameState.instance.me.setEnergy(GameState.instance.me.energy - 1);
			}
			
			// Every ticked ability loses one copy, whether it was bought here or already owned;
			// one Normal save then stores energy and abilities together.
			foreach (KeyValuePair<AbilityConfigId, bool> kvp in selectedAbilities)
			{
				if (kvp.Value)
				{
					GameState.instance.me.setAbility(kvp.Key, GameState.instance.me.getAbility(kvp.Key) - 1);
				}
			}
			GameState.instance.saveDataToServer(SaveType.Normal, true);
			
			GameState.instance.goToScene(GameState.instance.gameScene);
		}
		else
		{
			// With no energy nothing is spent, and the energy shop opens instead.
			MenuManager.instance.buyEnergyMenu.showMenu();
		}
	}

	private int getTempAbilityCount(AbilityConfigId abilityConfigId)
	{
		if (tempAbilities.ContainsKey(abilityConfigId))
		{
			return tempAbilities[abilityConfigId];
		}
		return 0;
	}

	public void setTempAbilityCount(AbilityConfigId abilityConfigId, int count)
	{
		if (!(tempAbilities.ContainsKey(abilityConfigId)))
		{
			tempAbilities.Add(abilityConfigId, count);
		}
		else
		{
			tempAbilities[abilityConfigId] = count;
		}	
	}

	public void backCloseMenu()
	{
		onCloseClick();
	}

	public void onCloseClick()
	{
		AudioManager.Instance.PlayBgm("kirakira", 1f, true);
		bool saveData = false;
		// Each ability with a positive temp count has its count set to that value minus one and
		// its diamond cost added back; the Transaction save runs only if something was refunded.
		foreach (KeyValuePair<AbilityConfigId, int> kvp in tempAbilities)
		{
			if (kvp.Value > 0)
			{
				GameState.instance.me.setAbility(kvp.Key, kvp.Value - 1);
				
				GameState.instance.me.setDiamond(GameState.instance.me.diamond + AbilityCollection.abilityConfigs[kvp.Key].diamondCost);
				saveData = true;
			}
		}
		
		if (saveData)
		{
			GameState.instance.askedToOverwriteData = false;
			GameState.instance.saveDataToServer(SaveType.Transaction, true);
		}
		
		closeMenu("MenuHideAnimation");
	}
	
	public override void updateLocale()
	{
		shopTitleText.text = Language.Get("SHOPTITLE");
		
		if (lastSelectedAbility != AbilityConfigId.None)
		{	
			powerupDescription.text = AbilityCollection.abilityConfigs[lastSelectedAbility].description;	
		}
		
		shopDescriptionText.text = Language.Get("SHOPDESCRIPTION");
		
		playButtonText.text = Language.Get("PLAY");
	}
}
