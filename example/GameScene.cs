// The engine's part: the scene, loaded as the engine loads a scene file. Each object is made
// inactive, its fields are set (private [SerializeField] ones through reflection, as the loader
// does), and then it is activated. Pictures are blank placeholder textures named after what they show.
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene objects are built in code, and only those flagged active are switched on, in creation
/// order, once every field is set.
/// </summary>
public class GameScene
{
    /// <summary>
    /// These are the handles Program uses to drive the scene and print it. Build fills all of them.
    /// </summary>
    public HomePage Home;
    public ChangeCharacterPanel Characters;
    public Text InfoLabel;
    public MessageBox MessageBox;
    public AudioSource Music;
    public ParticleSystem Smoke;
    public Light Light;
    public ColliderGizmo Gizmo;
    public GameObject Target;
    public WithInSight Sight;
    public Task[] Tasks;

    /// <summary>
    /// These are the objects created with active set to true, in creation order. Load switches them
    /// on only after Build has set every field, so each Awake and OnEnable sees its references
    /// filled.
    /// </summary>
    private readonly List<GameObject> activated = new List<GameObject>();

    /// <summary>Loads the scene; the two pages and the message box stay closed.</summary>
    public static GameScene Load()
    {
        GameScene scene = new GameScene();
        scene.Build();
        // Activation follows creation order, so the Managers object wakes before every object made
        // after it.
        foreach (GameObject gameObject in scene.activated)
            gameObject.SetActive(true);
        return scene;
    }

    private void Build()
    {
        GameObject managers = Make("Managers", null, true);
        // UnitZ is the first script on Managers, so its Awake fills the static managers before
        // CharacterManager's Awake and later objects such as CharacterCreatorCanvas read
        // UnitZ.playerSave.
        managers.AddComponent<UnitZ>();
        managers.AddComponent<DataManager>();
        // With no saved lock state, CharacterManager locks each hero with a price above zero. So
        // Knight (0) starts unlocked, and Archer (500) and Mage (1000) start locked.
        managers.AddComponent<CharacterManager>().CharacterPresets = new[]
        {
            Hero("Knight", "A sword fighter", 0), Hero("Archer", "A bow fighter", 500), Hero("Mage", "A spell caster", 1000)
        };
        managers.AddComponent<PlayerSave>();
        managers.AddComponent<GameManager>();
        managers.AddComponent<LevelManager>().LevelPresets = new[] { new LevelPreset { LevelName = "Forest", Icon = Picture("Forest") } };
        managers.AddComponent<GameNetwork>();
        // The box is made inactive, so it is never in activated and stays hidden until something
        // shows it. Hud gets this same instance below.
        MessageBox = Make("MessageBox", managers, false).AddComponent<MessageBox>();
        MessageBox.Label = Add<Text>("Label", MessageBox.gameObject);
        managers.AddComponent<Hud>().messageBox = MessageBox;

        GameObject music = Make("Music", null, true);
        Music = music.AddComponent<AudioSource>();
        music.AddComponent<AudioPlayer>();
        // The banner script's private BannerName field is set through reflection.
        Set(Add<AdController>("Banner", null), "BannerName", BannerLocation.SelectCharacterBack);
        Add<CharacterCreatorCanvas>("CharacterCreatorCanvas", null);

        // The page stays inactive, but its children are in activated. Their activeSelf is true, so
        // they appear as soon as the page opens.
        GameObject home = Make("HomePage", null, false);
        Home = home.AddComponent<HomePage>();
        Home.CoinLabel = Add<Text>("CoinLabel", home);
        Home.NameLabel = Add<Text>("NameLabel", home);
        Home.GradeLabel = Add<Text>("GradeLabel", home);
        Home.CharacterShortcut = Add<Image>("CharacterShortcut", home);
        Home.TypeLabel = Add<Text>("TypeLabel", home);
        Home.RolePreview = Add<Image>("RolePreview", home);
        Home.RoleTypeIcon = Add<Image>("RoleTypeIcon", home);
        Home.LevelNameLabel = Add<Text>("LevelNameLabel", home);
        Home.LevelIcon = Add<Image>("LevelIcon", home);
        Home.NoRolePanel = Make("NoRolePanel", home, true);
        Home.ButtonGroup = Make("ButtonGroup", home, true);
        Home.AvatarInfo = Make("AvatarInfo", home, true);

        GameObject panel = Make("ChangeCharacterPanel", null, false);
        Characters = panel.AddComponent<ChangeCharacterPanel>();
        Characters.TitleLabel = Add<Text>("TitleLabel", panel);
        Characters.TypeLabel = Add<Text>("TypeLabel", panel);
        // characterTypeIcon and infoLabel are private fields, so they go through Set. InfoLabel is
        // also kept on the scene because Program cannot read it from the panel.
        Set(Characters, "characterTypeIcon", Add<Image>("CharacterTypeIcon", panel));
        InfoLabel = Add<Text>("InfoLabel", panel);
        Set(Characters, "infoLabel", InfoLabel);
        // PriceLabel sits under its own Price object. Program reads that object's activeSelf to
        // decide whether a price is shown.
        Characters.PriceLabel = Add<Text>("PriceLabel", Make("Price", panel, true));
        Characters.NameInputField = Add<InputField>("NameInputField", panel);
        // The label is made after the field and then linked, so later assignments to
        // NameInputField.text also appear in it.
        Characters.NameInputField.textComponent = Add<Text>("Text", Characters.NameInputField.gameObject);
        Characters.CharacterPreview = Add<Image>("CharacterPreview", panel);
        Characters.ShaiZi = Add<Button>("ShaiZi", panel);
        Characters.Buttons = new[] { Add<Button>("Button(Create)", panel), Add<Button>("Button(Select)", panel), Add<Button>("Button(UnLock)", panel) };
        // There are three toggles, one for each of the three presets. Each carries a CharacterItem
        // with an Icon image and a Lock object.
        Characters.CharacterItems = new Toggle[3];
        for (int i = 0; i < 3; i++)
        {
            Characters.CharacterItems[i] = Add<Toggle>("Hero" + i, panel);
            CharacterItem item = Characters.CharacterItems[i].gameObject.AddComponent<CharacterItem>();
            item.CharacterIcon = Add<Image>("Icon", item.gameObject);
            item.LockImg = Make("Lock", item.gameObject, true);
        }
        Characters.CoinLabel = Add<Text>("CoinLabel", panel);

        GameObject crate = Make("Crate", null, true);
        crate.transform.position = new Vector3(2, 0, 3);
        Smoke = crate.AddComponent<ParticleSystem>();
        Light = crate.AddComponent<Light>();
        // DeadBox's private smoke and mLight fields get the crate's own ParticleSystem and Light.
        DeadBox deadBox = crate.AddComponent<DeadBox>();
        Set(deadBox, "smoke", Smoke);
        Set(deadBox, "mLight", Light);
        // The collider centre is raised by half a unit.
        crate.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        Gizmo = crate.AddComponent<ColliderGizmo>();

        GameObject agent = Make("Agent", null, true);
        Target = Make("Apple", null, true);
        // The tag equals the targetTag given to WithInSight below.
        Target.tag = "Food";
        Sight = new WithInSight { fieldOfViewAngle = 90, targetTag = "Food", target = new SharedTransform() };
        // These tasks are plain objects, not components, so activation never reaches them. They
        // share the agent's transform, and Program calls their OnAwake and OnUpdate itself.
        Tasks = new Task[] { Sight, new Eat(), new Sleep { Food = new SharedString { Value = "apple" } } };
        foreach (Task task in Tasks)
            task.transform = agent.transform;
    }

    private GameObject Make(string name, GameObject parent, bool active)
    {
        GameObject gameObject = new GameObject(name);
        // A new object starts active, and AddComponent on an active object runs the script's Awake
        // at once. Deactivating first holds Awake back until Build has set the fields.
        gameObject.SetActive(false);
        // A null parent leaves the object at the root.
        if (parent)
            gameObject.transform.parent = parent.transform;
        if (active)
            activated.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Each call makes a new active child object holding one new component of type T.
    /// </summary>
    private T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent, true).AddComponent<T>();
    }

    private static void Set(object target, string field, object value)
    {
        // This finds a private instance field by its exact name. A wrong name makes GetField
        // return null, and the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static Texture2D Picture(string name)
    {
        // The result is a blank 64 by 64 texture, and its name is all that tells one picture from
        // another.
        return new Texture2D(64, 64) { name = name };
    }

    private static CharacterPreset Hero(string name, string description, int price)
    {
        return new CharacterPreset
        {
            Name = name, Description = description, Price = price,
            Icon = Picture(name + " portrait"), TypeIcon = Picture(name + " class icon"), Avatar = Picture(name + " avatar")
        };
    }
}
