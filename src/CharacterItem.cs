/*
 * Represents one preset toggle. InitItem stores its preset index, builds the icon sprite from a
 * texture and sets the lock overlay. UnLockItem, or an UnLockCharacter notification carrying the
 * same index, hides that overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterItem : MonoBehaviour
{
    /// <summary>
    /// Preset index assigned by InitItem.
    /// </summary>
    public int CharacterId;

    public Image CharacterIcon;

    public GameObject LockImg;

    void OnEnable()
    {
        NotificationCenter.GetInstance().RegisterObserver("UnLockCharacter", OnNotificationHandler);
    }

    void OnDisable()
    {
        NotificationCenter.GetInstance().RemoveObserver("UnLockCharacter", OnNotificationHandler);
    }

    void OnNotificationHandler(NotifyEvent notifyEvent)
    {
        switch (notifyEvent.Type)
        {
            case "UnLockCharacter":
                {
                    // Every item receives each unlock post, and only the one whose CharacterId
                    // matches hides its lock image.
                    int characterId = (int)notifyEvent.Params["CharacterId"];
                    if (characterId == CharacterId)
                    {
                        LockImg.SetActive(false);
                    }
                }
                break;
        }
    }

    public void InitItem(int id, Texture2D img, bool isLock)
    {
        this.CharacterId = id;
        this.CharacterIcon.sprite = Sprite.Create(img,
            new Rect(0, 0, img.width, img.height),
            new Vector2(0.5f, 0.5f));
        LockImg.SetActive(isLock);
    }
    /// <summary>
    /// 解锁锁住的角色
    /// </summary>
    public void UnLockItem()
    {
        LockImg.SetActive(false);
    }
}
