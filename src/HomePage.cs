/*
 * Drives the home screen: when enabled it loads the saved characters and either shows the no-role
 * panel or fills the labels and images from the selected character, its preset and the start level
 * stored in PlayerPrefs. It also shows a banner ad when the game manager has a location set. While
 * enabled it listens for two notifications, and "UpdateCharacterInfoPanel" re-reads the selected
 * character and repaints the panel. OnDisable removes both observers, so registration stays paired
 * with the enable/disable cycle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class HomePage : MonoBehaviour
{
    //界面物体
    public Text CoinLabel;
    public Text NameLabel;
    public Text GradeLabel;
    public Image CharacterShortcut;
    public Text TypeLabel;
    public Image RolePreview;
    public Image RoleTypeIcon;
    public Text LevelNameLabel;
    public Image LevelIcon;
    public GameObject NoRolePanel;
    public GameObject ButtonGroup;
    public GameObject AvatarInfo;

    #region private data
    /// <summary>
    /// Set just before every UpdateInfoPanel call, which reads it without a null check.
    /// </summary>
    private CharacterSaveData characterSaveData;
    #endregion

    void OnEnable()
    {
        if (UnitZ.playerSave)
        {
            CharacterSaveData[] characterDatas = UnitZ.playerSave.LoadAllCharacters();
            // An empty save list switches to the no-role panel, and the info panel is not filled.
            if (characterDatas.Length > 0)
            {
                HideNoRolePanel();
                // The shown character comes from the character manager's selection, not from the
                // loaded array.
                characterSaveData = UnitZ.characterManager.SelectedCharacter;
                UpdateInfoPanel();
            }
            else
            {
                ShowNoRolePanel();
            }
        }
        if (UnitZ.gameManager)
        {
            if (UnitZ.gameManager.Location != BannerLocation.LocationNone)
            {
                NativeClass.ShowAd(UnitZ.gameManager.Location, true);
            }
        }

        //注册通知回调
        NotificationCenter.GetInstance().RegisterObserver("UpdateCoin", OnNotificationHandler);
        NotificationCenter.GetInstance().RegisterObserver("UpdateCharacterInfoPanel", OnNotificationHandler);
    }

    void OnDisable()
    {
        NotificationCenter.GetInstance().RemoveObserver("UpdateCoin", OnNotificationHandler);
        NotificationCenter.GetInstance().RemoveObserver("UpdateCharacterInfoPanel", OnNotificationHandler);
    }

    //收到通知的回调
    private void OnNotificationHandler(NotifyEvent notifyEvent)
    {
        switch (notifyEvent.Type)
        {
            case "UpdateCoin":
                break;
            case "UpdateCharacterInfoPanel":
                if (UnitZ.characterManager)
                {
                    characterSaveData = UnitZ.characterManager.SelectedCharacter;
                    UpdateInfoPanel();
                }
                break;
        }
    }

    private void UpdateInfoPanel()
    {
        Debuger.Log(characterSaveData.ToString());
        NameLabel.text = characterSaveData.PlayerName;
        CoinLabel.text = UnitZ.dataManager.playerInfo.Coins.ToString();
        GradeLabel.text = UnitZ.dataManager.playerInfo.Grade.ToString();
        //头像
        CharacterPreset characterPreset = UnitZ.characterManager.CharacterPresets[characterSaveData.CharacterIndex];
        TypeLabel.text = characterPreset.Name;
        //角色小头像
        CharacterShortcut.sprite = Sprite.Create(characterPreset.Avatar,
            new Rect(0, 0, characterPreset.Avatar.width, characterPreset.Avatar.height), new Vector2(0.5f, 0.5f));
        //角色职业
        RoleTypeIcon.sprite = Sprite.Create(characterPreset.TypeIcon,
            new Rect(0, 0, characterPreset.TypeIcon.width, characterPreset.TypeIcon.height), new Vector2(0.5f, 0.5f));
        //角色全身映像
        RolePreview.sprite = Sprite.Create(characterPreset.Icon,
            new Rect(0, 0, characterPreset.Icon.width, characterPreset.Icon.height), new Vector2(0.5f, 0.5f));
        //关卡
        int startLevelIndex = PlayerPrefs.GetInt(Common.ST_StartScene, 0);
        LevelPreset levelPreset = UnitZ.levelManager.LevelPresets[startLevelIndex];
        LevelNameLabel.text = levelPreset.LevelName;
        //关卡预览
        LevelIcon.sprite = Sprite.Create(levelPreset.Icon,
            new Rect(0, 0, levelPreset.Icon.width, levelPreset.Icon.height), new Vector2(0.5f, 0.5f));
    }

    //退出游戏
    public void ExitGame()
    {
        Debuger.Log("退出游戏");
        // Exiting here only disconnects the network session.
        UnitZ.gameNetwork.Disconnect();
    }

    //没有角色的界面
    private void ShowNoRolePanel()
    {
        NoRolePanel.SetActive(true);
        NameLabel.gameObject.SetActive(false);
        GradeLabel.gameObject.SetActive(false);
        CharacterShortcut.gameObject.SetActive(false);
        ButtonGroup.SetActive(false);
        // The coin label stays visible and reads "0" because no character exists.
        CoinLabel.text = "0";
        AvatarInfo.SetActive(false);
    }

    private void HideNoRolePanel()
    {
        NoRolePanel.SetActive(false);
        // Turning CoinLabel back on matches the other labels, though ShowNoRolePanel leaves it
        // active.
        CoinLabel.gameObject.SetActive(true);
        NameLabel.gameObject.SetActive(true);
        GradeLabel.gameObject.SetActive(true);
        CharacterShortcut.gameObject.SetActive(true);
        ButtonGroup.SetActive(true);
        AvatarInfo.SetActive(true);
    }
}
