// Stand-in for the game's Unity scenes and prefabs, which were editor assets: it builds in code the
// plainest objects that the scripts in src/ look up, with the game's own components and the
// inspector values they need, and registers them with the engine stand-in. Art and sound are blank
// placeholders; there is no game logic here.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class GameAssets
{
    // The stage lies under the main camera: path i runs down the road at x = PathX(i), from the
    // spawn at z = PathStartZ to the goal at z = PathGoalZ.
    public const float PathStartZ = 58f, PathGoalZ = 22f;
    public static float PathX(int path) { return -10f + 6f * path; }
    public static readonly Vector3 CameraPosition = new Vector3(20f, 50f, 40f);
    public const float CameraSize = 20f;
    public static readonly Vector3 RockPosition = new Vector3(-7f, 1f, 48f);

    static readonly string[] families = { "Acid", "Cannon", "Crystal", "Fire", "Gatling", "Hammer", "Laser", "Machinegun", "Plasma" };
    // GameSystem.LevelReturn's codes, and the bullets' BulletSystem types (0: no bullet).
    static readonly int[] turretTypes = { 3, 4, 8, 2, 1, 5, 6, 13, 9 };
    static readonly int[] bulletTypes = { 1, 2, 5, 8, 0, 0, 4, 0, 6 };

    public static void Register()
    {
        Host.RegisterScene("select", Select);
        Host.RegisterScene("main", Main);
        foreach (int n in new[] { 1, 3, 5, 6, 7, 8, 9, 10, 11 })
        {
            int stage = n;
            Host.RegisterScene("game" + n, () => Stage(stage));
        }

        Host.RegisterResource("EnemyBase", EnemyBase);
        foreach (string mesh in new[] { "Orc", "Goblin", "Ent", "Skull", "Shield" })
        {
            Host.RegisterResource("Enemy/" + mesh + "Mesh", () => new GameObject(mesh + "Mesh", typeof(Animator), typeof(AudioSource)));
        }
        Host.RegisterResource("HPbar", () =>
        {
            GameObject bar = new GameObject("HPbar", typeof(RectTransform), typeof(HpBarRotation));
            Make(bar, "RedBar", typeof(Image));
            return bar;
        });
        Host.RegisterResource("GetCoinUI", () =>
        {
            GameObject ui = new GameObject("GetCoinUI");
            Make(ui, "image/text", typeof(Text));
            return ui;
        });
        foreach (string eff in new[] { "MoneyEff", "AppBurn", "AppPoison", "AppParalysis", "AppCrystal", "HitEff1", "HitEff2", "InstEff", "GradeUpEff", "DstTurrEff", "LevelUpEff" })
        {
            Host.RegisterResource("Effect/" + eff, () => new GameObject(eff, typeof(ParticleSystem)));
        }
        Host.RegisterResource("Effect/Explosion", () =>
        {
            GameObject exp = new GameObject("Explosion", typeof(BulletSystem), typeof(SphereCollider));
            exp.GetComponent<BulletSystem>().bulletType = 3;
            exp.GetComponent<SphereCollider>().radius = 3f;
            return exp;
        });
        Host.RegisterResource("Effect/Summons_Rune", () =>
        {
            GameObject rune = new GameObject("Summons_Rune", typeof(SummonCheck), typeof(BoxCollider));
            rune.GetComponent<BoxCollider>().size = new Vector3(2.5f, 2f, 2.5f);
            rune.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
            foreach (string part in new[] { "Rune_01", "Rune_particle1", "Rune_particle1b", "Rune_particle2", "Rune_particle3" })
            {
                Make(rune, part);
            }
            return rune;
        });
        Host.RegisterResource("Effect/RangeEff", () => new GameObject("RangeEff"));
        Host.RegisterResource("SelectUI", () =>
        {
            GameObject ui = Hidden(new GameObject("SelectUI"));
            Make(Make(ui, "selectUI1", typeof(Button)), "Image/coin/text", typeof(Text));
            Make(Make(ui, "selectUI2", typeof(Button)), "Image/coin/text", typeof(Text));
            Make(ui, "selectUI3", typeof(Button));
            return ui;
        });
        Host.RegisterResource("DecisionUI", () =>
        {
            GameObject ui = Hidden(new GameObject("DecisionUI"));
            Make(Make(ui, "selectUI1", typeof(Button)), "Image/coin/text", typeof(Text));
            Make(ui, "selectUI2", typeof(Button));
            return ui;
        });
        foreach (string tower in new[] { "1_1", "1_2", "1_3", "2_1", "2_2", "2_3" })
        {
            Host.RegisterResource("Tower_Base" + tower, () =>
            {
                GameObject t = new GameObject("Tower_Base" + tower, typeof(TowerSystem), typeof(BoxCollider), typeof(NavMeshObstacle));
                t.tag = "Tower";
                t.layer = LayerMask.NameToLayer("Tower");
                t.GetComponent<BoxCollider>().size = new Vector3(3f, 3f, 3f);
                t.GetComponent<BoxCollider>().center = new Vector3(0f, 1.5f, 0f);
                return t;
            });
        }
        for (int f = 0; f < families.Length; f++)
        {
            int family = f;
            for (int grade = 1; grade <= 3; grade++)
            {
                int g = grade;
                Host.RegisterResource("Tow_" + families[f] + grade, () =>
                {
                    GameObject turret = new GameObject("Tow_" + families[family] + g, typeof(TurretSystem));
                    turret.GetComponent<TurretSystem>().turretType = turretTypes[family];
                    turret.GetComponent<TurretSystem>().turretGrade = g;
                    return turret;
                });
            }
            if (bulletTypes[f] != 0)
            {
                Host.RegisterResource("Bullet/" + families[f], () =>
                {
                    GameObject bullet = new GameObject(families[family] + "Bullet", typeof(BulletSystem), typeof(SphereCollider), typeof(Rigidbody));
                    bullet.GetComponent<BulletSystem>().bulletType = bulletTypes[family];
                    return bullet;
                });
            }
        }
        foreach (string clip in new[] { "Military_LoneTrumpeteer_Loop", "Military_DogFight_Loop", "Military_Preperation_Loop", "UI_Click_Smooth_mono",
            "Enemy/MONSTER_Effort_01_Crop_02_mono", "Enemy/MONSTER_Deep_Hurt_Subtle_mono", "Enemy/MONSTER_Growl_Medium_08_mono",
            "Enemy/MONSTER_Breath_04_Fast_mono", "Enemy/MONSTER_Hurt_mono" })
        {
            Host.RegisterResource("Sound/" + clip, () => new AudioClip { name = clip });
        }
    }

    // The child at path under parent (made where missing), the last one with these components.
    static GameObject Make(GameObject parent, string path, params Type[] components)
    {
        string[] names = path.Split('/');
        GameObject go = parent;
        for (int i = 0; i < names.Length; i++)
        {
            Transform found = i < names.Length - 1 ? go.transform.Find(names[i]) : null;
            GameObject child = found != null ? found.gameObject : new GameObject(names[i], i < names.Length - 1 ? new Type[0] : components);
            child.transform.SetParent(go.transform);
            go = child;
        }
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static GameObject Option(GameObject panel)
    {
        GameObject option = Hidden(Make(panel, "Option", typeof(MenuSystem)));
        foreach (string path in new[] { "back/BGM/ON", "back/BGM/OFF", "back/SE/ON", "back/SE/OFF" })
        {
            Make(option, path);
        }
        return option;
    }

    static void Sound()
    {
        GameObject sound = new GameObject("Sound", typeof(SoundSystem), typeof(AudioSource));
        Make(sound, "SESystem", typeof(AudioSource));
    }

    static void Select()
    {
        new GameObject("System", typeof(SelectSceneSystem), typeof(AdsSystem));
        GameObject panel = Make(new GameObject("Canvas"), "Panel");
        GameObject level = Hidden(Make(panel, "SelectLevel"));
        Make(level, "Title/Text", typeof(Text));
        Make(level, "MEDIUMLock");
        Make(level, "HARDLock");
        Hidden(Make(panel, "PlayGuide"));
        Make(panel, "Menu/coin/text", typeof(Text));
        Make(panel, "Video");
        Make(Hidden(Make(panel, "VideoReward")), "back/coin/text", typeof(Text));
        Option(panel);
        GameObject world = new GameObject("WorldCanvas");
        for (int n = 0; n <= 10; n++)
        {
            GameObject stage = Hidden(Make(world, "stage" + n));
            for (int s = 1; s <= 3; s++)
            {
                Hidden(Make(stage, "starBase/star" + s));
            }
        }
        Sound();
        new GameObject("Phone", typeof(PhoneSystem));
    }

    static void Main()
    {
        new GameObject("System", typeof(GameSystem), typeof(AdsSystem), typeof(TimeControl), typeof(SentenceSystem));

        GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(CameraSystem), typeof(SummonSystem));
        cam.tag = "MainCamera";
        cam.transform.position = CameraPosition;
        cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        cam.GetComponent<Camera>().orthographicSize = CameraSize;
        GameObject info = Hidden(Make(cam, "infoCollider", typeof(BoxCollider)));
        info.layer = LayerMask.NameToLayer("UI");
        info.transform.localPosition = new Vector3(0f, 0f, 5f);
        info.GetComponent<BoxCollider>().size = new Vector3(80f, 1f, 50f);

        GameObject panel = Make(new GameObject("Canvas"), "Panel");
        GameObject content = Make(panel, "ScrollView/Mask/Content");
        Make(Make(content, "Tower2"), "Image/Text", typeof(Text));
        foreach (int n in new[] { 1, 2, 4, 5, 6, 8, 9, 10, 12 })
        {
            GameObject turret = Make(content, "Turret" + n);
            Make(turret, "lock");
            Make(turret, "Image/Text", typeof(Text));
        }
        GameObject result = Hidden(Make(panel, "Result"));
        GameObject win = Make(result, "bg/win", typeof(Text));
        win.GetComponent<Text>().text = "WIN";
        Make(win, "coin/text", typeof(Text));
        Make(result, "bg/failed");
        Make(Hidden(Make(panel, "VideoReward")), "back/coin/text", typeof(Text));
        Make(panel, "Video/Text", typeof(Text));
        GameObject field = Hidden(Make(panel, "TextField"));
        Make(field, "name", typeof(Text));
        Make(field, "detail", typeof(Text));
        Make(field, "button/cost/text", typeof(Text));
        GameObject summonText = Make(field, "summonText", typeof(Text), typeof(LocalizationSystem));
        summonText.GetComponent<LocalizationSystem>().Num = 3;
        Make(summonText, "cost/text", typeof(Text));
        GameObject information = Hidden(Make(panel, "Information", typeof(Image)));
        Make(information, "text", typeof(Text), typeof(LocalizationSystem)).GetComponent<LocalizationSystem>().Num = 2;
        Make(panel, "Menu/heart/Text", typeof(Text));
        Make(panel, "Menu/coin/Text", typeof(Text));
        Make(panel, "Menu/WaveText", typeof(Text));
        Make(panel, "TimeSpeed/Text", typeof(Text)).GetComponent<Text>().text = "x 1";
        Make(panel, "Count/Number", typeof(Text));
        Option(panel);

        GameObject world = new GameObject("WorldCanvas", typeof(RectTransform));
        Make(world, "EnemyInfo");
        Make(world, "TowerInfo");
        Make(world, "OperationUI");
        Sound();
    }

    static GameObject Box(GameObject parent, string name, Vector3 position, Vector3 size, params Type[] components)
    {
        Type[] types = new Type[components.Length + 1];
        types[0] = typeof(BoxCollider);
        components.CopyTo(types, 1);
        GameObject go = Make(parent, name, types);
        go.transform.position = position;
        go.GetComponent<BoxCollider>().size = size;
        return go;
    }

    static void PassPoint(GameObject points, string name, int path, float z, int passNum, int nestNum)
    {
        PassSystem pass = Box(points, name, new Vector3(PathX(path), 0f, z), new Vector3(2f, 4f, 2f), typeof(PassSystem)).GetComponent<PassSystem>();
        pass.nPassID = path;
        pass.PassNum = passNum;
        pass.NestNum = nestNum;
    }

    static void Stage(int stage)
    {
        GameObject points = new GameObject("Points", typeof(PointsSystem));
        GameObject spawn = new GameObject("Spawn", typeof(SpawnSystem));
        spawn.GetComponent<SpawnSystem>().spawNum = stage;
        spawn.GetComponent<SpawnSystem>().spawnLevel = 1;
        GameObject stageObj = new GameObject("Stage", typeof(StageStart));
        GameObject stageBase = Hidden(Make(stageObj, "StageBase"));
        stageObj.GetComponent<StageStart>().stageBase = stageBase;

        GameObject terrain = Box(stageBase, "Terrain", new Vector3(20f, -0.5f, 40f), new Vector3(80f, 1f, 50f));
        terrain.tag = "Terrain";
        terrain.layer = LayerMask.NameToLayer("Terrain");
        for (int i = 0; i <= 10; i++)
        {
            PassPoint(points, "FirstPassID" + i, i, PathStartZ, 0, 1);
            PassPoint(points, "GoalID" + i, i, PathGoalZ, 1, -1);
            Make(spawn, "SpawnPoint" + i).transform.position = new Vector3(PathX(i), 0f, PathStartZ);
            GameObject road = Box(stageBase, "Road" + i, new Vector3(PathX(i), 0.05f, 40f), new Vector3(2f, 0.1f, 50f));
            road.layer = LayerMask.NameToLayer("Nav");
        }
        Box(stageBase, "Rock", RockPosition, new Vector3(2f, 2f, 2f)).tag = "StageObj";
    }

    static GameObject EnemyBase()
    {
        GameObject enemy = new GameObject("EnemyBase", typeof(EnemySystem), typeof(NavMeshAgent), typeof(CapsuleCollider));
        enemy.tag = "Enemy";
        Make(enemy, "AttackTriggerObj", typeof(BoxCollider), typeof(AttackTrigger));
        return enemy;
    }
}
