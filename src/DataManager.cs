/*
 * Holds the player's coins, grade and experience plus the audio switch, and saves both to
 * PlayerPrefs when they change. Start creates default values on the first run and parses the saved
 * string on later runs.
 */
using UnityEngine;

[System.Serializable]
public struct PlayerInfo
{
	public int Coins;
	public int Grade;
	public int Exp;

	public override string ToString()
	{
		// Saved as pipe-separated Coins|Grade|Exp, for example 50|2|120, which is the format Start
		// splits back apart.
		return string.Format("{0}|{1}|{2}", Coins, Grade, Exp);
	}
}

public class DataManager : MonoBehaviour
{	
	private PlayerInfo _playerInfo;//用户信息

	public PlayerInfo playerInfo
	{
		get
		{
			return _playerInfo;
		}
		set
		{
			_playerInfo = value;
			Debuger.Log("PlayerInfo: "+ value.ToString());
			PlayerPrefs.SetString(Common.ST_PlayerInfo, value.ToString());

			NotifyEvent notifyEvent = new NotifyEvent("UpdateCoin", this);
			NotificationCenter.GetInstance().PostNotification(notifyEvent);
        }
	}
	//是否开启声音效果
	private bool _audioOn = true;
	public bool AudioOn
	{
		get
		{
			return _audioOn;
		}
		set
		{
			if(_audioOn != value)
			{
				_audioOn = value;
				PlayerPrefs.SetInt(Common.ST_AudioOn, value?1:0);
				// Only AudioSources that exist at this moment are muted or unmuted.
				AudioSource[] sources = FindObjectsOfType<AudioSource>();
				for(int i=0;i<sources.Length;i++)
				{
					sources[i].mute = !value;
				}
			}
		}
	}

	void Awake()
	{
	}

	void Start () {
	    
		if(!PlayerPrefs.HasKey(Common.ST_FirstGame))//首次进入游戏
		{
            Debuger.Log("首次进入游戏！");
            PlayerPrefs.SetInt(Common.ST_FirstGame, 1);
			//初始化玩家信息
			PlayerInfo info = new PlayerInfo();
			//设置默认金币
			info.Coins = 0;
			//初始化进入的等级
			info.Grade = 1;
			//初始化经验值
			info.Exp = 0;
			playerInfo = info;
            //声音效果背景音乐默认开启
		    AudioOn = true;
        }else
		{
		    Debuger.Log("非首次进入游戏！");        
			string data = PlayerPrefs.GetString(Common.ST_PlayerInfo);
			string[] res = data.Split('|');
			PlayerInfo info = new PlayerInfo();
			info.Coins = System.Convert.ToInt32(res[0]);
			info.Grade = System.Convert.ToInt32(res[1]);
			info.Exp = System.Convert.ToInt32(res[2]);
			// Assigned to the field rather than the property, so loading neither rewrites the
			// preference nor posts UpdateCoin.
			_playerInfo = info;

			//是否开启声音效果
			AudioOn = PlayerPrefs.GetInt(Common.ST_AudioOn,1)==1;

		}
	}
}
