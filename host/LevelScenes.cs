// Host: builds the Menu scene (its camera) and the two season scenes, "Main" (summer) and "Winter":
// a flat ground, the squirrel, two houses, items, animals, water, billboards and the camera; summer adds the wife,
// gold acorns, trees and the child, winter snow heaps over an ice acorn and an item, and snowflakes.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Telranex;
using static SceneKit;

/// <summary>
/// Builds the Menu scene and, through one shared routine, the summer and winter levels: named
/// objects with engine components and the game's scripts, whose fields are filled directly or by
/// name through Set. BuildLevel lays down the shared parts in a fixed order, then the season's own.
/// The squirrel builder hands out its camera target and back seat. The houses builder hands out the
/// first nest's child spot. The camera builder hands out the material the summer crown shares. Most
/// roots are switched on only once their fields are set, and the squirrel, houses and main camera
/// only after everything else exists.
/// </summary>
public static class LevelScenes
{
    /// <summary>
    /// Layer given to the outdoor ground and to each house's interior floor.
    /// </summary>
    public const int GroundLayer = 8;
    /// <summary>
    /// Layer of each animal root built by Animal.
    /// </summary>
    public const int AnimalLayer = 9;
    /// <summary>
    /// Layer of the summer tree crown.
    /// </summary>
    public const int CrownLayer = 10;
    /// <summary>
    /// Layer of the wife waiting outside in summer.
    /// </summary>
    public const int WifeLayer = 13;

    // Where the houses' entrances stand; each interior lies 30 m below its house.
    public static readonly Vector3[] HousePositions = { new Vector3(0, 0, 10), new Vector3(20, 0, 20) };
    /// <summary>
    /// Position of the water root; its 4 by 4 trigger spans x from -12 to -8 and z from -2 to 2.
    /// </summary>
    public static readonly Vector3 WaterPosition = new Vector3(-10, 0, 0);

    /// <summary>
    /// The Menu scene holds only a tagged camera with audio, ten metres back from the origin and
    /// one up.
    /// </summary>
    public static void BuildMenu()
    {
        GameObject camera = Root("Main Camera", new Vector3(0, 1, -10));
        Camera(camera);
        camera.SetActive(true);
    }

    public static void BuildMain()
    {
        // Summer level: the shared build with the winter flag off.
        BuildLevel(false);
    }

    public static void BuildWinter()
    {
        BuildLevel(true);
    }

    /// <summary>
    /// The winter flag picks the season's extras and is passed on to Houses and Items, where it
    /// switches the family script and adds a buried acorn.
    /// </summary>
    static void BuildLevel(bool winter)
    {
        GameObject ground = Root("Ground", Vector3.zero);
        ground.layer = GroundLayer;
        // A 300 m square slab one metre thick, centred half a metre down, so its top face lies at
        // y = 0, where the squirrel's feet and the items stand.
        Box(ground, new Vector3(300, 1, 300), new Vector3(0, -0.5f, 0), false);
        Renderer<MeshRenderer>(ground);
        ground.SetActive(true);

        // The squirrel comes first because its CameraTarget and ChildBackPos children are needed
        // further on by MainCamera and TheChild.
        GameObject squirrel = Squirrel(out Transform cameraTarget, out GameObject childBackPos);
        Root("SlotToDrop", Vector3.zero).SetActive(true);
        GameObject houses = Houses(winter, out GameObject childNestPos);
        Items(winter);
        Animals();
        Water();
        Billboards();
        HomeImages();
        // Also returns the crown material; only the summer Trees call uses it.
        GameObject camera = MainCamera(cameraTarget, out Material crownMaterial);
        LerpCamera();

        if (winter)
        {
            IceCorns();
            Snowflakes(squirrel);
        }
        else
        {
            Wifes();
            GoldCorns();
            Trees(crownMaterial);
            TheChild(childNestPos, childBackPos);
        }

        // Switched on only now, after every other object of the level exists, so whatever their
        // scripts do on enabling finds the full level.
        squirrel.SetActive(true);
        houses.SetActive(true);
        camera.SetActive(true);
    }

    static void Camera(GameObject go)
    {
        // The tag makes this camera Camera.main; the listener receives the game's sounds.
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        go.AddComponent<AudioSource>();
        go.AddComponent<AudioListener>();
    }

    // The player: CharacterController with its feet at the object's position, and the children the scripts look up.
    static GameObject Squirrel(out Transform cameraTarget, out GameObject childBackPos)
    {
        GameObject go = Root("Squirrel", Vector3.zero);
        CharacterController controller = go.AddComponent<CharacterController>();
        // Radius 0.3, height 0.6, centre at 0.3: the capsule runs from y 0 to 0.6, so its bottom
        // sits at the object's origin.
        controller.radius = 0.3f;
        controller.height = 0.6f;
        controller.center = new Vector3(0, 0.3f, 0);
        go.AddComponent<Animator>();
        PlayerScript script = Add<PlayerScript>(go);
        PlayerMove move = Add<PlayerMove>(go);
        RotationCorrector corrector = Add<RotationCorrector>(go);

        // One Center child at capsule mid-height is shared by PlayerScript, PlayerMove and
        // RotationCorrector.
        Transform center = Child(go, "Center", new Vector3(0, 0.3f, 0)).transform;
        script.center = center;
        Set(move, "center", center);
        Set(corrector, "center", center);
        // Four probes 0.6 m out in front, behind, left and right, at the same height as the
        // centre.
        Set(corrector, "steps", new[]
        {
            Child(go, "StepFront", new Vector3(0, 0.3f, 0.6f)), Child(go, "StepBack", new Vector3(0, 0.3f, -0.6f)),
            Child(go, "StepLeft", new Vector3(-0.6f, 0.3f, 0)), Child(go, "StepRight", new Vector3(0.6f, 0.3f, 0))
        });

        // PlayerMove's vertical speed is added once per fixed step (no deltaTime): per-step values.
        move.moveSpeed = 6f;
        move.rotSpeed = 180f;
        move.jumpSpeed = 0.25f;
        move.gravity = -0.6f;
        move.terminalVelocity = -0.15f;
        move.maxFlySpeed = 12f;

        // The body sits at the capsule centre and the wings 0.15 m above it; wingsObj gives
        // PlayerMove the wings object.
        Renderer<SkinnedMeshRenderer>(Child(go, "PlayerBody", new Vector3(0, 0.3f, 0)));
        GameObject wings = Child(go, "wings", new Vector3(0, 0.45f, 0));
        Renderer<MeshRenderer>(wings);
        move.wingsObj = wings;

        // Each PlayerScript effect gets its own child ParticleSystem.
        script.levelParticle = Particle(go, "LevelParticle");
        script.poisonParticle = Particle(go, "PoisonParticle");
        script.goldCornParticle = Particle(go, "GoldCornParticle");
        script.questParticle = Particle(go, "QuestParticle");
        script.diggingParticle = Particle(go, "DiggingParticle");
        script.iceCornParticle = Particle(go, "IceCornParticle");

        // SlotToPick is 0.4 m ahead at centre height. ChildBackPos is 0.6 up and 0.1 back, the
        // seat TheChild hands the child as backPosObj.
        Child(go, "SlotToPick", new Vector3(0, 0.3f, 0.4f));
        childBackPos = Child(go, "ChildBackPos", new Vector3(0, 0.6f, -0.1f));
        // Four metres behind and two up, tilted 5 degrees down. MainCamera starts at this pose and
        // gets it as OrbitCamera's target.
        cameraTarget = Child(go, "CameraTarget", new Vector3(0, 2, -4)).transform;
        cameraTarget.localEulerAngles = new Vector3(5, 0, 0);
        return go;
    }

    static ParticleSystem Particle(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<ParticleSystem>();
    }

    // "Houses": two hollows (houseId 0, 1), each an entrance trigger with its interior 30 m below.
    static GameObject Houses(bool winter, out GameObject childNestPos)
    {
        GameObject root = Root("Houses", Vector3.zero);
        // Stays null if HousePositions is empty; otherwise only the first house sets it.
        childNestPos = null;
        for (int i = 0; i < HousePositions.Length; i++)
        {
            GameObject go = Child(root, "House" + i, HousePositions[i]);
            // A 2 m trigger cube resting on the ground at the house position.
            Box(go, new Vector3(2, 2, 2), new Vector3(0, 1, 0), true);
            House house = Add<House>(go);
            house.houseId = i;
            house.completeNest = 3;
            // HouseExit stands half a metre toward -z from the entrance.
            house.houseExit = Child(go, "HouseExit", new Vector3(0, 0, -0.5f));

            // The interior hangs 30 m straight below under the house. For example, house 1 at (20,
            // 0, 20) has its interior at (20, -30, 20).
            GameObject inside = Child(go, "Interior", new Vector3(0, -30, 0));
            GameObject floor = Child(inside, "Floor");
            // A 10 m square floor on the ground layer, its top at the interior's height.
            floor.layer = GroundLayer;
            Box(floor, new Vector3(10, 1, 10), new Vector3(0, -0.5f, 0), false);
            Walls(inside, 10, 3);
            // HouseEnter sits at the interior's origin. ExitHole, a 1.5 m trigger around that same
            // point, carries HouseExitScript.
            house.houseEnter = Child(inside, "HouseEnter");
            GameObject exit = Child(inside, "ExitHole");
            Box(exit, new Vector3(1.5f, 2, 1.5f), new Vector3(0, 1, 0), true);
            exit.AddComponent<HouseExitScript>();

            // The nest trigger is 3 m in from the centre. Its mesh starts hidden, and both are
            // handed to House by field name.
            GameObject nest = Child(inside, "Nest", new Vector3(0, 0, 3));
            Box(nest, new Vector3(2, 2, 2), new Vector3(0, 1, 0), true);
            nest.AddComponent<NestScript>();
            MeshRenderer nestMesh = Renderer<MeshRenderer>(Child(nest, "NestMesh"));
            nestMesh.enabled = false;
            Set(house, "nestObj", nest);
            Set(house, "nestMesh", nestMesh);
            // Only the first house gets the spot TheChild uses as nestPosObj.
            if (i == 0)
            {
                childNestPos = Child(nest, "ChildNestPos", new Vector3(0, 0.2f, 0));
            }

            // The food heap starts inactive, like the family members below.
            GameObject heap = Child(inside, "FoodHeap", new Vector3(-3, 0, 0), false);
            Renderer<MeshRenderer>(heap);
            Set(house, "foodHeapObj", heap);

            // The wife gets a trigger and HouseWife and becomes wifeObj; the kid, 1.5 m from her,
            // is only stored as kidObj.
            GameObject wife = Family(inside, "Wife", new Vector3(3, 0, 0), winter);
            Box(wife, new Vector3(2, 2, 2), new Vector3(0, 1, 0), true);
            wife.AddComponent<HouseWife>();
            house.wifeObj = wife;
            Set(house, "kidObj", Family(inside, "Kid", new Vector3(3, 0, 1.5f), winter));
        }
        return root;
    }

    // Four solid walls around a square floor of the given size centred on the parent.
    static void Walls(GameObject parent, float size, float height)
    {
        // For size 10 and height 3: h = 5, so the walls are centred at x = ±5 and z = ±5.
        float h = size / 2;
        Vector3[] centers = { new Vector3(h, 0, 0), new Vector3(-h, 0, 0), new Vector3(0, 0, h), new Vector3(0, 0, -h) };
        for (int i = 0; i < centers.Length; i++)
        {
            // The first two walls run along z (0.5 by 3 by 10) and the others along x. Raising
            // each box centre by height / 2 puts its base on the floor.
            Vector3 boxSize = i < 2 ? new Vector3(0.5f, height, size) : new Vector3(size, height, 0.5f);
            Box(Child(parent, "Wall" + i, centers[i]), boxSize, new Vector3(0, height / 2, 0), false);
        }
    }

    // A wife or kid inside a house (inactive until the family is there): animator, body, heart icon,
    // and the script that hides it when the player is far.
    static GameObject Family(GameObject parent, string name, Vector3 position, bool winter)
    {
        // Created inactive under the interior.
        GameObject go = Child(parent, name, position, false);
        go.AddComponent<Animator>();
        Renderer<SkinnedMeshRenderer>(Child(go, name + "Mesh"));
        Renderer<MeshRenderer>(Child(go, name + "Icon", new Vector3(0, 1.2f, 0)));
        // The winter flag selects HouseWinterFamily in place of FamilyHideScript.
        if (winter)
        {
            go.AddComponent<HouseWinterFamily>();
        }
        else
        {
            go.AddComponent<FamilyHideScript>();
        }
        return go;
    }

    // "Items": the things to pick up and eat, a trigger and a mesh each; in winter also one buried under a snow heap.
    static void Items(bool winter)
    {
        GameObject root = Root("Items", Vector3.zero);
        // The last arguments are quality and points. The bad mushroom has quality -10 and no
        // points; branches have quality 10 and no points.
        Item(root, "Corn", new Vector3(0, 0, 3), ItemScript.ItemResource.CORN, 10, 5);
        Item(root, "Berry", new Vector3(-3, 0, 3), ItemScript.ItemResource.BERRY, 5, 2);
        Item(root, "Mushroom", new Vector3(3, 0, 3), ItemScript.ItemResource.MUSHROOM, 8, 3);
        Item(root, "BadMushroom", new Vector3(3, 0, -3), ItemScript.ItemResource.BAD_FOOD, -10, 0);
        Item(root, "Branch", new Vector3(-3, 0, -3), ItemScript.ItemResource.BRANCH, 10, 0);
        Item(root, "Branch2", new Vector3(-4.5f, 0, -3), ItemScript.ItemResource.BRANCH, 10, 0);
        if (winter)
        {
            // Winter only: a corn under a snow heap, both under BuriedCorn at (6, 0, 6), with the
            // corn flagged as buried.
            GameObject buried = Child(root, "BuriedCorn", new Vector3(6, 0, 6));
            SnowHeap(buried);
            Item(buried, "Corn", Vector3.zero, ItemScript.ItemResource.CORN, 10, 5).isBurried = true;
        }
        // The whole Items tree switches on here, after every item is set.
        root.SetActive(true);
    }

    static ItemScript Item(GameObject parent, string name, Vector3 position, ItemScript.ItemResource id, int quality, int points)
    {
        GameObject go = Child(parent, name, position);
        // A 0.6 m trigger cube resting on the ground, with the mesh at its centre.
        Box(go, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(0, 0.3f, 0), true);
        Renderer<MeshRenderer>(Child(go, "Mesh", new Vector3(0, 0.3f, 0)));
        ItemScript item = Add<ItemScript>(go);
        item.itemId = id;
        item.quality = quality;
        item.points = points;
        // Every kind but BRANCH counts as food, BAD_FOOD included.
        item.isFood = id != ItemScript.ItemResource.BRANCH;
        // Few items here: each one is there at the start and comes back spawnInterval after it was taken.
        item.spawnChance = 1f;
        return item;
    }

    static void SnowHeap(GameObject parent)
    {
        GameObject go = Child(parent, "SnowHeap");
        // A 1.6 by 1 by 1.6 trigger, wider and taller than the 0.6 m item box placed under it.
        Box(go, new Vector3(1.6f, 1, 1.6f), new Vector3(0, 0.5f, 0), true);
        Renderer<MeshRenderer>(Child(go, "Mesh", new Vector3(0, 0.5f, 0)));
        go.AddComponent<SnowHeapScript>();
    }

    // "IceCorns": an ice acorn under a snow heap (sharing their parent) and one in the open.
    static void IceCorns()
    {
        GameObject root = Root("IceCorns", Vector3.zero);
        GameObject buried = Child(root, "BuriedIceCorn", new Vector3(-6, 0, 6));
        SnowHeap(buried);
        // The buried ice acorn is at (-6, 0, 6); the open one is at (10, 0, -6).
        IceCorn(buried, "IceCorn", Vector3.zero).isBurried = true;
        IceCorn(root, "IceCorn", new Vector3(10, 0, -6));
        root.SetActive(true);
    }

    static IceCornScript IceCorn(GameObject parent, string name, Vector3 position)
    {
        GameObject go = Child(parent, name, position);
        Box(go, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(0, 0.3f, 0), true);
        // Unlike Item, the renderer and Halo sit on the trigger object itself, not on a Mesh
        // child.
        Renderer<MeshRenderer>(go);
        go.AddComponent<Halo>();
        return Add<IceCornScript>(go);
    }

    // One of each animal (AIid order), on the animal layer with a solid box; the mouse walks between way points.
    static void Animals()
    {
        // After the position come health, damage, experience, aggressive and range. Only the
        // snake, wolf and badger are aggressive, with ranges 6, 25 and 10.
        GameObject mouse = Animal("Mouse", AIid.MOUSE, new Vector3(8, 0, -4), 20, 2, 10, false, 0);
        Animal("Snake", AIid.SNAKE, new Vector3(-15, 0, -15), 40, 5, 20, true, 6);
        Animal("EnemySquirrel", AIid.SQUIRREL, new Vector3(15, 0, -10), 50, 5, 20, false, 0);
        Animal("Wolf", AIid.WOLF, new Vector3(60, 0, 60), 200, 20, 100, true, 25);
        Animal("Badger", AIid.BADGER, new Vector3(-40, 0, 40), 120, 12, 60, true, 10);

        GameObject points = Root("MouseWayPoints", Vector3.zero);
        // Two way points 6 apart along x; the first is the mouse's own start.
        Add<WayPoint>(Child(points, "WayPoint0", new Vector3(8, 0, -4)));
        Add<WayPoint>(Child(points, "WayPoint1", new Vector3(14, 0, -4)));
        points.SetActive(true);
        // The mouse, left inactive by Animal, is switched on only after its AIScript holds the way
        // points parent.
        Set(mouse.GetComponent<AIScript>(), "wayPointsParentObj", points);
        mouse.SetActive(true);
    }

    static GameObject Animal(string name, AIid id, Vector3 position, int health, int damage, int exp, bool aggressive, float range)
    {
        GameObject go = Root(name, position);
        go.layer = AnimalLayer;
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        // A solid box, not a trigger: 0.8 by 0.8 by 1.2, standing on the ground and longer along
        // z.
        Box(go, new Vector3(0.8f, 0.8f, 1.2f), new Vector3(0, 0.4f, 0), false);
        Renderer<SkinnedMeshRenderer>(Child(go, name + "Mesh"));
        AIScript ai = Add<AIScript>(go);
        ai.AIid = id;
        ai.maxHealth = health;
        // Each animal starts at full health.
        ai.curHealth = health;
        ai.attackDamage = damage;
        ai.expGain = exp;
        ai.aggressive = aggressive;
        ai.aggressionOnRange = range;
        Set(ai, "attackAnimations", new[] { "Attack" });
        // Every animal but the mouse is activated here; Animals activates the mouse once its way
        // points are set.
        if (id != AIid.MOUSE)
        {
            go.SetActive(true);
        }
        return go;
    }

    static void Water()
    {
        GameObject go = Root("Water", WaterPosition);
        Box(go, new Vector3(4, 1, 4), new Vector3(0, 0.5f, 0), true);
        Renderer<MeshRenderer>(go);
        go.AddComponent<WaterScript>();
        go.SetActive(true);
    }

    // The world-space signs over the family and the food heap (PlayerManager finds them by name).
    static void Billboards()
    {
        // The first house's interior in world space is (0, -30, 10). The signs stand 2 m above the
        // wife at (3, -30, 10) and the food heap at (-3, -30, 10).
        Vector3 inside = HousePositions[0] + new Vector3(0, -30, 0);
        Billboard("WifeBillboard", inside + new Vector3(3, 2, 0)).SetActive(true);
        GameObject heap = Billboard("FoodHeapBillboard", inside + new Vector3(-3, 2, 0));
        // Only the food heap sign holds a text.
        Text(heap, "FoodHeapText");
        heap.SetActive(true);
    }

    /// <summary>
    /// Target and offset default to none and zero; TheChild passes the child and a height above it.
    /// </summary>
    static GameObject Billboard(string name, Vector3 position, GameObject target = null, Vector3 offset = default)
    {
        GameObject go = Root(name, position);
        // Each billboard is a Canvas of its own.
        go.AddComponent<Canvas>();
        BillBoardSprite sprite = Add<BillBoardSprite>(go);
        Set(sprite, "targetObj", target);
        sprite.offset = offset;
        return go;
    }

    // "HomeImages": the screen markers of the houses for the FindHome quest, one Image per house.
    static void HomeImages()
    {
        GameObject root = Root("HomeImages", Vector3.zero);
        root.AddComponent<Canvas>();
        // One marker per entry of HousePositions: HomeImage0 and HomeImage1.
        for (int i = 0; i < HousePositions.Length; i++)
        {
            Image(root, "HomeImage" + i);
        }
        root.SetActive(true);
    }

    static GameObject MainCamera(Transform target, out Material crownMaterial)
    {
        // Starts at the CameraTarget's world pose; with the squirrel at the origin, that is (0, 2,
        // -4), pitched 5 degrees down.
        GameObject go = Root("Main Camera", target.position);
        go.transform.rotation = target.rotation;
        Camera(go);
        OrbitCamera orbit = Add<OrbitCamera>(go);
        orbit.target = target;
        // The same Material instance goes to OrbitCamera's treeMaterial and, in summer, to the
        // crown's sharedMaterial.
        crownMaterial = new Material();
        Set(orbit, "treeMaterial", crownMaterial);
        return go;
    }

    // A second camera gliding from start to end while looking at a point (off until LerpCamera.Play). Tagged
    // MainCamera too, so Camera.main (billboards, sounds) is this one while it plays and the player's is off.
    static void LerpCamera()
    {
        GameObject path = Root("LerpPath", Vector3.zero);
        // A 20 m glide along x at 8 m height, from (-10, 8, -10) to (10, 8, -10), looking at (0,
        // 0, 5).
        Transform start = Child(path, "LerpStart", new Vector3(-10, 8, -10)).transform;
        Transform end = Child(path, "LerpEnd", new Vector3(10, 8, -10)).transform;
        Transform look = Child(path, "LerpLookAt", new Vector3(0, 0, 5)).transform;
        path.SetActive(true);

        GameObject go = Root("LerpCamera", start.position);
        go.tag = "MainCamera";
        // The Camera is disabled while the object itself is active, so the LerpCamera script is
        // live but nothing renders from here until it plays.
        go.AddComponent<Camera>().enabled = false;
        LerpCamera lerp = Add<LerpCamera>(go);
        lerp.startPos = start;
        lerp.endPos = end;
        lerp.lookAtObj = look;
        go.SetActive(true);
    }

    // "wifes": the future wife waiting outside (layer 13, a trigger the player walks into).
    static void Wifes()
    {
        GameObject root = Root("wifes", Vector3.zero);
        GameObject wife = Child(root, "OutsideWife", new Vector3(8, 0, 8));
        wife.layer = WifeLayer;
        // A 1.5 m trigger at (8, 0, 8), resting on the ground.
        Box(wife, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0.75f, 0), true);
        wife.AddComponent<Animator>();
        Renderer<SkinnedMeshRenderer>(Child(wife, "WifeMesh"));
        wife.AddComponent<OutsideWife>();
        root.SetActive(true);
    }

    static void GoldCorns()
    {
        GameObject root = Root("GoldCorns", Vector3.zero);
        // Three gold acorns; the count follows the length of this array.
        Vector3[] positions = { new Vector3(-8, 0, 8), new Vector3(-14, 0, -4), new Vector3(12, 0, -12) };
        for (int i = 0; i < positions.Length; i++)
        {
            GameObject corn = Child(root, "GoldCorn" + i, positions[i]);
            Box(corn, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(0, 0.3f, 0), true);
            Renderer<MeshRenderer>(Child(corn, "Mesh", new Vector3(0, 0.3f, 0)));
            Add<GoldCorn>(corn);
        }
        root.SetActive(true);
    }

    // A tree crown (layer 10) ahead of the start, which the orbit camera fades when it looks through it.
    static void Trees(Material crownMaterial)
    {
        GameObject tree = Root("Tree", new Vector3(0, 0, 18));
        GameObject crown = Child(tree, "Crown", new Vector3(0, 3, 0));
        crown.layer = CrownLayer;
        // The crown trigger is 4 by 6 by 4, centred 3 m up, so it spans y 0 to 6 above the tree
        // root.
        Box(crown, new Vector3(4, 6, 4), Vector3.zero, true);
        // This is the material MainCamera also gave the OrbitCamera.
        crown.AddComponent<MeshRenderer>().sharedMaterial = crownMaterial;
        tree.SetActive(true);
    }

    // The child and its two billboards, under the names ChildManager looks up.
    static void TheChild(GameObject nestPos, GameObject backPos)
    {
        GameObject go = Root("Child", new Vector3(2, 0, -2));
        Box(go, new Vector3(0.5f, 0.5f, 0.5f), new Vector3(0, 0.25f, 0), true);
        ChildScript child = Add<ChildScript>(go);
        // The NavMeshAgent, Animator and mesh are created here and passed by name to ChildScript's
        // underscored fields.
        Set(child, "_navAgent", go.AddComponent<NavMeshAgent>());
        Set(child, "_animator", go.AddComponent<Animator>());
        Set(child, "_mesh", Renderer<SkinnedMeshRenderer>(Child(go, "ChildMesh")));
        // The nest spot in the first house and the seat on the squirrel's back.
        Set(child, "nestPosObj", nestPos);
        Set(child, "backPosObj", backPos);
        ChildNeedsScript needs = Add<ChildNeedsScript>(go);
        // Eight chance values, as many as the child need sprites WindowGame gets.
        needs.childNeedChance = new[] { 0.5f, 0.5f, 0.5f, 0.3f, 0.3f, 0.2f, 0.5f, 0.5f };
        Child(go, "ChildSlotToPick", new Vector3(0, 0.25f, 0.25f));

        // Both billboards start at the child with it as target, offset 1.2 and 1.6 m up. The
        // progress one also carries a UI_Bar with two fill images.
        GameObject progress = Billboard("ChildProgressBillboard", go.transform.position, go, new Vector3(0, 1.2f, 0));
        UI_Bar bar = Add<UI_Bar>(progress);
        bar.mainFillImage = Image(progress, "ChildProgressFill", true);
        bar.animFillImage = Image(progress, "ChildProgressFillAnim", true);
        GameObject icon = Billboard("ChildIconBillboard", go.transform.position, go, new Vector3(0, 1.6f, 0));
        Image(icon, "ChildIcon");

        // The child and its two signs come on last.
        go.SetActive(true);
        progress.SetActive(true);
        icon.SetActive(true);
    }

    static void Snowflakes(GameObject squirrel)
    {
        GameObject go = Root("Snowflakes", Vector3.zero);
        SnowflakesScript flakes = Add<SnowflakesScript>(go);
        // The squirrel is the target; the particle system lives on the Snowflakes object itself.
        Set(flakes, "target", squirrel);
        Set(flakes, "snowflakesParticle", go.AddComponent<ParticleSystem>());
        go.SetActive(true);
    }
}
