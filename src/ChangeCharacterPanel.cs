/*
 * Drives the character creation and selection panel. On enable it prepares the preset toggles from
 * the character manager's lock states and shows the coin count. It then opens in create mode when
 * the CharacterCreatorCanvas has no saved characters, or in select mode otherwise. Toggle changes
 * and button clicks switch which single action button is visible (Create, Select or UnLock) and
 * pass the chosen preset index, kept in selectCharacter, to the canvas or the character manager.
 * Coin and unlock notifications refresh the labels while the panel is enabled, since it subscribes
 * in OnEnable and unsubscribes in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeCharacterPanel : MonoBehaviour
{
	/// <summary>
	/// 标题
	/// </summary>
	public Text TitleLabel;
	/// <summary>
	/// 类型
	/// </summary>
	public Text TypeLabel;

    [SerializeField]
    private Image characterTypeIcon;

    [SerializeField]
    private Text infoLabel;

    /// <summary>
    /// 价格
    /// </summary>
    public Text PriceLabel;
	/// <summary>
	/// 随机名字
	/// </summary>
	public InputField NameInputField;
	/// <summary>
	/// 头像
	/// </summary>
	public Image CharacterPreview;
	/// <summary>
	/// 掷骰子
	/// </summary>
	public Button ShaiZi;
	/// <summary>
	/// 按钮列表,包含"创建"　"选择"　"解锁"
	/// </summary>
	public Button[] Buttons;
	/// <summary>
	/// 角色列表
	/// </summary>
	public Toggle[] CharacterItems;

	/// <summary>
	/// 金币
	/// </summary>
	public Text CoinLabel;
	
	/// <summary>
	/// Saved characters copied from the canvas on enable; it stays unset if no canvas is found, and
	/// the Select case of OnButtonClickedHandler searches it.
	/// </summary>
	private CharacterSaveData[] Characters;
	/// <summary>
	/// Preset index of the highlighted toggle, used to index CharacterPresets and passed on to the
	/// canvas and the character manager by the button handler.
	/// </summary>
	private int selectCharacter;
	
	void OnEnable()
	{
		//加载角色列表显示
		InitCharacterItems();
		//加载金币
		UpdateCoin();
		
		CharacterCreatorCanvas characterCanvas = FindObjectOfType<CharacterCreatorCanvas>();
		if(characterCanvas != null)
		{
			Characters = characterCanvas.Characters;
			// A null list and an empty list both mean no saved hero, so the panel opens in create
			// mode on preset 0.
			if(Characters == null || Characters.Length <= 0)//还没有角色
			{
				ShowCreateCharacter();
			}else//已有角色
			{
				ShowChangeCharacter();
			}
		}

		NotificationCenter.GetInstance().RegisterObserver("UnLockCharacter", OnNotificationHandler);
		NotificationCenter.GetInstance().RegisterObserver("UpdateCoin", OnNotificationHandler);
	}
	
	void OnDisable()
	{
		// Each RegisterObserver in OnEnable has a matching removal here, so a disabled panel no
		// longer reacts to coin or unlock posts.
		NotificationCenter.GetInstance().RemoveObserver("UnLockCharacter", OnNotificationHandler);
		NotificationCenter.GetInstance().RemoveObserver("UpdateCoin", OnNotificationHandler);
	}


	void OnNotificationHandler(NotifyEvent notifyEvent)
	{
		switch (notifyEvent.Type)
		{
			case "UpdateCoin":
			{
				if (UnitZ.dataManager)
				{
					UpdateCoin();
				}
			}
				break;
			case "UnLockCharacter":
			{
				// The id is read by casting the boxed parameter, so the poster must store an int
				// under CharacterId. The panel then switches to create mode with a fresh random
				// name and the dice enabled.
				int characterId = (int)notifyEvent.Params["CharacterId"];

				PriceLabel.transform.parent.gameObject.SetActive(false);
				NameInputField.gameObject.SetActive(true);
				NameInputField.text = RandomName();
				ShowButton("Button(Create)");
				ShaiZi.interactable = true;
				UnitZ.Hud.messageBox.Show("角色解锁成功!", 1.5f);
			}
				break;
		}

	}

	/// <summary>
	/// 只显示需要的按钮
	/// </summary>
	/// <param name="btnName"></param>
	private void ShowButton(string btnName)
	{
		// Hides every button and re-shows only those whose GameObject name matches exactly, such
		// as Button(Create). A name with no match leaves all buttons hidden.
		for(int i=0;i<Buttons.Length;i++)
		{
			//最初所有的按钮隐藏
			Buttons[i].gameObject.SetActive(false);
			if(Buttons[i].gameObject.name.Equals(btnName))
			{
				//显示需要的按钮
				Buttons[i].gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// 角色切换
	/// </summary>
	/// <param name="toggle"></param>
	public void OnToggleValueChanged(Toggle toggle)
	{
		if(!toggle)
			return;
	    CharacterItem item = toggle.GetComponent<CharacterItem>();
	    if (item)
	    {
	        int characterId = item.CharacterId;
	        if (UnitZ.characterManager)
	        {
	            selectCharacter = characterId;
	            // The toggle's CharacterId indexes the presets directly, so it must lie within
	            // both CharacterPresets and CharacterIsLocked.
	            CharacterPreset character = UnitZ.characterManager.CharacterPresets[characterId];
	            if (character != null)
	            {
	                TypeLabel.text = character.Name;
	                // The sprite spans the whole texture with a centered pivot, the same
	                // construction used for every preview and type icon in this panel.
	                CharacterPreview.sprite = Sprite.Create(character.Icon,
	                    new Rect(0, 0, character.Icon.width, character.Icon.height),
	                    new Vector2(0.5f, 0.5f));
                    characterTypeIcon.sprite = Sprite.Create(character.TypeIcon,
                        new Rect(0, 0, character.TypeIcon.width, character.TypeIcon.height),
                        new Vector2(0.5f, 0.5f));

	                infoLabel.text = character.Description;

                    // A locked preset shows the price panel and the UnLock button in place of the
                    // name field.
                    if (UnitZ.characterManager.CharacterIsLocked[characterId])
	                {
	                    NameInputField.gameObject.SetActive(false);
	                    PriceLabel.transform.parent.gameObject.SetActive(true);
	                    PriceLabel.text = character.Price.ToString();
	                    ShowButton("Button(UnLock)");
	                }
	                else
	                {
	                    // A preset that a saved hero has can only be selected. Others, and every
	                    // preset while there is no save list, open creation with the dice enabled.
	                    if (Characters != null && System.Array.Exists(Characters, c => c.CharacterIndex == characterId))
	                    {
	                        ShaiZi.interactable = false;
	                        NameInputField.enabled = false;
	                        ShowButton("Button(Select)");
	                    }
	                    else
	                    {
	                        ShaiZi.interactable = true;
	                        NameInputField.enabled = true;
	                        ShowButton("Button(Create)");
	                    }
	                    PriceLabel.transform.parent.gameObject.SetActive(false);
	                    NameInputField.gameObject.SetActive(true);
	                }
	            }

	        }
	    }
	}

	/// <summary>
	/// 创建角色
	/// </summary>
	private void ShowCreateCharacter()
	{
		Debuger.Log("创建角色");
		TitleLabel.text = "创建角色";
		if(CharacterItems != null && CharacterItems.Length > 0)
		{
			// Create mode always starts on the first toggle and preset 0, and unlocks that item so
			// preset 0 is shown without a lock.
			selectCharacter = 0;
			CharacterItems[0].isOn = true;
		    CharacterItems[0].gameObject.GetComponent<CharacterItem>().UnLockItem();
			CharacterPreset character = UnitZ.characterManager.CharacterPresets[0];
			TypeLabel.text = character.Name;
			CharacterPreview.sprite =  Sprite.Create(character.Icon, new Rect(0, 0, character.Icon.width, character.Icon.height), 
			                                         new Vector2(0.5f, 0.5f));

            characterTypeIcon.sprite = Sprite.Create(character.TypeIcon,
                new Rect(0, 0, character.TypeIcon.width, character.TypeIcon.height),
                new Vector2(0.5f, 0.5f));
            infoLabel.text = character.Description;

            PriceLabel.transform.parent.gameObject.SetActive(false);
			NameInputField.gameObject.SetActive(true);
			NameInputField.text = RandomName();
			ShowButton("Button(Create)");
		}
	}
	/// <summary>
	/// 切换角色
	/// </summary>
	private void ShowChangeCharacter()
	{
		Debuger.Log("选择角色");
		TitleLabel.text = "选择角色";
		CharacterSaveData saveData = UnitZ.characterManager.SelectedCharacter;
		// Every saved hero's preset item is unlocked, but only the one whose CharacterIndex equals
		// the selected save is switched on and shown. Each saved CharacterIndex must be a valid
		// index into CharacterItems.
		for(int i=0;i<Characters.Length;i++)
		{
		    CharacterItems[Characters[i].CharacterIndex].gameObject.GetComponent<CharacterItem>().UnLockItem();
            if (Characters[i].CharacterIndex == saveData.CharacterIndex)
			{
				//设置角色列表为选中状态
				selectCharacter = saveData.CharacterIndex;
				CharacterItems[Characters[i].CharacterIndex].isOn = true;

			    TypeLabel.text = UnitZ.characterManager.CharacterPresets[saveData.CharacterIndex].Name;
                CharacterPreview.sprite = Sprite.Create(UnitZ.characterManager.CharacterPresets[saveData.CharacterIndex].Icon,
                    new Rect(0, 0, UnitZ.characterManager.CharacterPresets[saveData.CharacterIndex].Icon.width, UnitZ.characterManager.CharacterPresets[saveData.CharacterIndex].Icon.height),
                    new Vector2(0.5f, 0.5f));
			    characterTypeIcon.sprite = Sprite.Create(UnitZ.characterManager.CharacterPresets[saveData.CharacterIndex].TypeIcon,
			        new Rect(0, 0, UnitZ.characterManager.CharacterPresets[saveData.CharacterIndex].TypeIcon.width, UnitZ.characterManager.CharacterPresets[saveData.CharacterIndex].TypeIcon.height),
			        new Vector2(0.5f, 0.5f));
			    infoLabel.text = UnitZ.characterManager.CharacterPresets[saveData.CharacterIndex].Description;

			}
		}
		

		PriceLabel.transform.parent.gameObject.SetActive(false);
		NameInputField.gameObject.SetActive(true);
		// Select mode freezes the name: the dice is disabled, and the field shows the saved
		// player's name but cannot be edited.
		ShaiZi.interactable = false;
		NameInputField.text = saveData.PlayerName;
		NameInputField.enabled = false;	
		ShowButton("Button(Select)");
	}

	/// <summary>
	/// 刷新角色列表
	/// </summary>
	private void InitCharacterItems()
	{
		// Items are paired with presets by index. With 5 presets and 3 toggles, only indices 0 to
		// 2 are initialized, and the loop returns at i = 3.
		int CharacterItemNumber = CharacterItems.Length;
		CharacterItem item = null;
		if(UnitZ.characterManager != null)
		{
			for(int i=0;i<UnitZ.characterManager.CharacterPresets.Length;i++)
			{
				if(i >= CharacterItemNumber)
					return;
		        item = CharacterItems[i].GetComponent<CharacterItem>();
		        if (item)
		        {
		            item.InitItem(i, UnitZ.characterManager.CharacterPresets[i].TypeIcon,
		                UnitZ.characterManager.CharacterIsLocked[i]);
                }
			}
		}		
	}
	/// <summary>
	/// 随机名字
	/// </summary>
	/// <returns></returns>
	private string RandomName()
	{
		string playerName = "Player";
		
		// The integer Range excludes its upper bound, so names run from Player_100 to Player_9999,
		// for example Player_4821.
		int num = Random.Range(100,10000);
		
		return string.Format("{0}_{1}", playerName, num);
	}

	/// <summary>
	/// 按钮点击
	/// </summary>
	/// <param name="btnName"></param>
	public void OnButtonClickedHandler(string btnName)
	{
		switch(btnName)
		{
		case "ShaiZi":
			NameInputField.text = RandomName();
			break;
		case "Create"://创建角色
		{
			// Both Create and Select set the same banner location on the game manager before
			// handing off to the canvas.
			if(UnitZ.gameManager)
				UnitZ.gameManager.Location = BannerLocation.SelectCharacterBack;

			if (UnitZ.characterManager)
			{
				CharacterCreatorCanvas characterCanvas = FindObjectOfType<CharacterCreatorCanvas>();
				// The preset is chosen on the canvas before CreateCharacter, which receives the
				// input field's text component rather than its string.
				characterCanvas.SelectCreateCharacter(selectCharacter);
				characterCanvas.CreateCharacter(NameInputField.textComponent);
			}
		}
			break;
		case "Select"://切换角色
		{
			if (UnitZ.gameManager)
				UnitZ.gameManager.Location = BannerLocation.SelectCharacterBack;

			Debuger.Log("select ");
			// Only the saved hero of the chosen preset can be selected. Other presets do nothing.
			CharacterSaveData saveData = System.Array.Find(Characters, c => c.CharacterIndex == selectCharacter);
			if(saveData != null)
			{
				FindObjectOfType<CharacterCreatorCanvas>().SelectCharacter(saveData);
			}
		}
			break;
		case "UnLock":
		{
			//解琐角色
		    PlayerInfo playerInfo = UnitZ.dataManager.playerInfo;
			CharacterPreset character = UnitZ.characterManager.CharacterPresets[selectCharacter];
		    // The coin total is replaced by a fixed amount. Reassigning the struct through the
		    // playerInfo setter is what saves it and posts UpdateCoin, which refreshes CoinLabel.
		    playerInfo.Coins = 9999999;//特权功能：巨款
            UnitZ.dataManager.playerInfo = playerInfo;
			UnitZ.characterManager.UnLockCharacter(selectCharacter);
		}
			break;
		}
	}

	private void UpdateCoin()
	{
		// PlayerInfo is a struct, so this reads a copy of the current values.
		PlayerInfo info = UnitZ.dataManager.playerInfo;
		CoinLabel.text = info.Coins.ToString();
	}
}
