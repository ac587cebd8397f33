/*
 * Fills the scene that Example loads. GameScene gets every reference it holds, each a plain
 * placeholder object, and a few objects get the bodies and boxes the 2D physics works on. Small
 * helpers build on each other: Make places a named object, Label and Sign add text to one,
 * MakeBird assembles a bird with its child points, and Checker makes a trigger box on the checker
 * layer. The eagle and arrow are registered with Resources, from which ZObjectMgr loads prefabs by
 * name when it makes copies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the engine would load it, with blank placeholder art and sounds.
/// The screen is 20 units high and 12 wide: the archer stands low in the middle, eagles come from
/// off the right side and are lost at the edge off the left, fallen birds land on the floor below.
/// </summary>
public static class ExampleScene
{
    public const int LAYER_PLAYER_BIRD = 8;
    public const int LAYER_CHECKERS = 9;

    public static void Build()
    {
        // The player's bird goes on layer 8 and the checkers on layer 9, so the Edge and Floor
        // boxes never report contact with it.
        Physics2D.IgnoreLayerCollision(LAYER_PLAYER_BIRD, LAYER_CHECKERS);

        new GameObject("GameMgr").AddComponent<ZGameMgr>();
        GameScene scene = Make("GameScene").AddComponent<GameScene>();
        scene.m_listModes.AddRange(new[] { "LEVEL", "QUICK", "ENDLESS" });

        scene.m_scriptBird = MakeBird("Bird");
        scene.m_scriptBird.gameObject.layer = LAYER_PLAYER_BIRD;
        scene.m_prefabBird = MakeBird("Eagle").gameObject;
        Resources.Add(scene.m_prefabBird);

        scene.m_prefabArrow = Make("Arrow");
        scene.m_prefabArrow.tag = "Arrow";
        scene.m_prefabArrow.AddComponent<Rigidbody2D>();
        scene.m_prefabArrow.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 1.2f);
        Resources.Add(scene.m_prefabArrow);

        scene.m_rootStartingPoint = Make("StartingPoint", 0, -12);
        scene.m_rootSpawnLocation = Make("SpawnLocation", 10, 4);
        scene.m_objectCharHead = Make("ArcherHead", 0, -9);
        scene.m_objectArrowMock = Make("ArrowMock", 0, 0, scene.m_objectCharHead);
        scene.m_objectHitBow = Make("Bow", 0.5f, -9);
        scene.m_objectRootArrows = Make("Arrows");
        scene.m_objectTarget = Make("Target");
        scene.m_objectTulong = Make("Tulong");
        scene.m_objectParticle = Make("Confetti");
        scene.m_objectHitParticle = Make("HitParticle");
        scene.m_objectHitParticle.AddComponent<ParticleSystem>();
        scene.m_objectParticleBlood = Make("HeadshotBlood");
        scene.m_objectParticleBlood.AddComponent<ParticleSystem>();
        scene.m_objectSuccess = Sign("Success", "SUCCESS!");
        scene.m_objectHeadshot = Sign("Headshot", "HEADSHOT!");
        scene.m_objectTutorial = Sign("Tutorial", "Drag and release to shoot");
        scene.m_objectMiss = Make("Miss");
        // Taunt is a child of Miss, so Example's screen lists it as Miss/Taunt.
        scene.m_textMiss = Label("Taunt", scene.m_objectMiss);

        scene.m_textScore = Label("Score");
        scene.m_textLevel = Label("LevelText");
        scene.m_textHit = Label("EaglesDown");
        scene.m_textHit2 = Label("EaglesDownTopBar");
        scene.m_textModes = Label("Mode");
        scene.m_textModes2 = Label("ModeTopBar");
        scene.m_colorTextCorrect = new Color(1, 1, 1);
        scene.m_colorTextMiss = new Color(1, 0, 0);
        scene.m_colorTextSuccess = new Color(1, 0.8f, 0);
        foreach (string button in new[] { "PLAY", "MODE", "SHOP", "LEADERBOARD", "SHARE" })
        {
            // Each button's object is named after its word plus Button, such as PLAYButton, and
            // shows that word.
            scene.m_listButtons.Add(Sign(button + "Button", button));
        }

        scene.m_objectShop = Make("Shop");
        scene.m_objectShop.AddComponent<ShopScene>();
        // The nine shop birds hang under Shop in index order. ShopScene.SetupScene writes each
        // one's status by that index, so bird i reads the key "birdbought" + i.
        for (int i = 0; i < 9; i++)
        {
            ShopBird bird = Make("ShopBird" + i, 0, 0, scene.m_objectShop).AddComponent<ShopBird>();
            bird.m_textStatus = bird.gameObject.AddComponent<Text>();
            scene.m_listShopBirds.Add(bird);
        }

        // Every public AudioClip field on GameScene gets a clip named after the field minus its
        // first seven characters, the length of "m_audio". For example, a field m_audioHit would
        // get a clip named Hit.
        foreach (System.Reflection.FieldInfo field in typeof(GameScene).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(scene, new AudioClip(field.Name.Substring("m_audio".Length)));
        }

        // Edge spans x -10.5 to -9.5 and y -12 to 18; Floor spans x -20 to 20 and y -16.5 to
        // -15.5, the lowest box built here.
        Checker<BirdChecker>("Edge", -10, 3, new Vector2(1, 30));
        Checker<DieChecker>("Floor", 0, -16, new Vector2(40, 1));

        GameObject cake = Make("Cake", 6, -10);
        cake.AddComponent<Rigidbody2D>();
        cake.AddComponent<BoxCollider2D>();
        cake.AddComponent<Cake>();
        Make("Table", 6, -13).AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
    }

    /// <summary>
    /// x and y are set as the local position after parenting, so they are offsets from the parent
    /// when one is given.
    /// </summary>
    private static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static Text Label(string name, GameObject parent = null)
    {
        return Make(name, 0, 0, parent).AddComponent<Text>();
    }

    private static GameObject Sign(string name, string text)
    {
        Text label = Label(name);
        label.text = text;
        return label.gameObject;
    }

    private static Bird MakeBird(string name)
    {
        GameObject go = Make(name);
        go.AddComponent<Rigidbody2D>();
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(1.5f, 1.5f);
        box.isTrigger = true;
        Bird bird = go.AddComponent<Bird>();
        // The chant text, shadow, headshot point and blood sit 1 above, 1 below, 0.5 above and at
        // the bird's centre, and move with it as its children.
        bird.m_textChant = Make("Chant", 0, 1, go).AddComponent<TextMesh>();
        bird.m_objectShadow = Make("Shadow", 0, -1, go);
        bird.m_rootHeadshot = Make("HeadshotPoint", 0, 0.5f, go);
        bird.m_particleBlood = Make("Blood", 0, 0, go).AddComponent<ParticleSystem>();
        bird.m_audioSwoosh = new AudioClip("Swoosh");
        return bird;
    }

    private static void Checker<T>(string name, float x, float y, Vector2 size) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, x, y);
        go.layer = LAYER_CHECKERS;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = true;
        go.AddComponent<T>();
    }
}
