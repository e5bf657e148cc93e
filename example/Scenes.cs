// The engine's host part: builds each scene's objects, as the Unity editor's scenes would hold them.
// Art is left out; textures are the blank placeholders in src/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Registers a builder for the menu and for each level with Engine, and builds what those scenes
/// hold from plain GameObjects: the soldier with its rig, guns and hit zones, the cameras, the
/// waypoint ring, the terrain, the team starts, and templates kept far from play that other scripts
/// find by name and copy.
/// </summary>
public static class Scenes
{
    /// <summary>The level scenes: name, camera level, ground size.</summary>
    public static readonly (string name, int level, float width, float length)[] Levels =
    {
        ("nuke", 1, 40, 80), ("station", 2, 60, 80), ("desert", 3, 50, 70), ("beach", 4, 100, 120)
    };

    /// <summary>
    /// The menu is registered as "levels", the name Program.Main loads first. Each Levels entry is
    /// registered under its own name, and the lambda captures level, so "desert" builds level 3 on
    /// a 50 by 70 ground.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("levels", BuildMenu);
        foreach (var l in Levels)
        {
            var level = l;
            Engine.AddScene(level.name, () => BuildLevel(level.level, level.width, level.length));
        }
    }

    /// <summary>
    /// The tag is set before parenting and the position is local, so with a null parent it is the
    /// world position; Hips at (0, 1, 0) under a soldier at the origin stands 1 unit up.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The setter runs right after the component is added, so its fields are in place before
    /// Engine.Step sends the first Start.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    static void Collider(GameObject go, float radius) { Add<CapsuleCollider>(go, c => c.radius = radius); }

    // Bullets and shells are triggers on the Ignore Raycast layer: shots pass through them.
    static void Projectile(GameObject go, float radius) { go.layer = 2; Collider(go, radius); }

    /// <summary>
    /// Reads SoldierAnimator.txt beside the executable on each call. Each line with exactly two
    /// space-separated parts gives a Status number and a state name, and other lines are skipped. A
    /// repeated number keeps the later name, and a non-numeric first part throws FormatException.
    /// </summary>
    static Dictionary<int, string> AnimatorTable()
    {
        Dictionary<int, string> table = new Dictionary<int, string>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "SoldierAnimator.txt")))
        {
            string[] parts = line.Split(' ');
            if (parts.Length == 2) table[int.Parse(parts[0])] = parts[1];
        }
        return table;
    }

    /// <summary>Gun name, its meshes, clip size, fire rate, strength, efficient distance.</summary>
    static readonly (string gun, string[] meshes, int clip, float rate, float strength, int distance)[] Guns =
    {
        ("Rocket", new[] { "AT4" }, 1, 1f, 100, 50),
        ("Uzi", new[] { "Uzi" }, 32, 0.07f, 15, 30),
        ("M249", new[] { "M249" }, 100, 0.08f, 25, 50),
        ("M14", new[] { "Carbine" }, 20, 0.3f, 40, 80),
        ("Dragunov", new[] { "Sniper/Object01", "Sniper/Object02", "Sniper/Object03", "Sniper/Object04" }, 10, 1f, 100, 150),
        ("M16", new[] { "Clip", "Object03", "Object04", "Object08" }, 30, 0.1f, 25, 50),
        ("MG4", new[] { "Clip", "MG4" }, 50, 0.08f, 30, 50),
        ("AK47", new[] { "ak47", "Clip" }, 30, 0.1f, 30, 50),
        ("DBS", new[] { "DBS" }, 8, 0.8f, 15, 15),
    };

    /// <summary>
    /// Builds the shoulder, arm, forearm, hand and three thumb pieces as a chain, each a child of
    /// the last, with the three arm pieces each 0.1 further forward. It returns the last thumb
    /// piece, which the right arm uses as the weapon's parent.
    /// </summary>
    static Transform Arm(Transform spine2, string side, float x)
    {
        Transform t = Make(side + "Shoulder", spine2, x, 0.1f, 0).transform;
        t = Make(side + "Arm", t, 0, 0, 0.1f).transform;
        t = Make(side + "ForeArm", t, 0, 0, 0.1f).transform;
        t = Make(side + "Hand", t, 0, 0, 0.1f).transform;
        t = Make(side + "InHandThumb", t, 0, 0, 0).transform;
        t = Make(side + "HandThumb1", t, 0, 0, 0).transform;
        return Make(side + "HandThumb2_End", t, 0, 0, 0).transform;
    }

    /// <summary>The soldier, named MySoldier and tagged Swat; the menu strips it, the level drives it.</summary>
    public static GameObject Soldier(bool firstLevel, GameObject[] waypoints)
    {
        // The Swat tag is what Dog's default biteToTag looks for, and Health joins it with "Start"
        // to find the respawn point, so it matches the SwatStart object a level builds.
        GameObject s = Make("MySoldier", null, 0, 0, 0, "Swat");
        Add<CompomentCleaner>(s, c => c.bFirstLevel = firstLevel);
        Add<Animator>(s, a => a.controller = AnimatorTable());
        Add<Rigidbody>(s);
        Add<NavMeshAgent>(s);
        Add<Health>(s);
        Add<Info>(s);
        Add<NavigationPoints>(s, n => n.wayArr = waypoints);
        Add<controller>(s);
        Add<computerController>(s);
        Add<Shooting>(s);

        // Hips at 1 and three spine pieces 0.1 apart put Spine2 at 1.3. The right shoulder adds
        // 0.1 up and the arm chain 0.3 forward, so the weapon sits at about (0, 1.4, 0.4) for an
        // unturned soldier at the origin.
        Transform spine2 = Make("Spine2", Make("Spine1", Make("Spine", Make("Hips", s.transform, 0, 1, 0).transform, 0, 0.1f, 0).transform, 0, 0.1f, 0).transform, 0, 0.1f, 0).transform;
        Arm(spine2, "Left", -0.2f);
        Transform weapon = Make("weapon", Arm(spine2, "Right", 0.2f), -0.2f, 0, 0.1f).transform;
        // The sights: Muska 0.1 ahead of Cielnik, about 1.4 high.
        Make("Cielnik", weapon, 0, 0, 0);
        Make("Muska", weapon, 0, 0, 0.1f);
        // Every gun in Guns is built under weapon, whichever one the soldier holds. Each gets its
        // flashes, a bullet and a shell template, eject slots and meshes.
        foreach (var g in Guns)
        {
            Transform gun = Make(g.gun, weapon, 0, 0, 0).transform;
            Add<Renderer>(Make("Flash", gun, 0, 0, 0.3f));
            Add<Renderer>(Make("FlashBack", gun, 0, 0, 0.3f));
            GameObject bulletObj = Make("bullet", gun, 0.1f, 0, 0);
            Projectile(bulletObj, 0.1f);
            // The clip starts full, and the other values come from the gun's row; for the Uzi that
            // is 32 rounds, rate 0.07, strength 15 and distance 30.
            Add<bullet>(bulletObj, b => { b.clipSize = g.clip; b.bulletInClip = g.clip; b.fireRate = g.rate; b.strenght = g.strength; b.efficientDistance = g.distance; });
            Add<bulletCollider>(bulletObj);
            Add<AudioSource>(bulletObj);
            GameObject shell = Make("bulletShell", gun, 0.1f, 0, 0);
            Projectile(shell, 0.05f);
            Add<bulletShell>(shell);
            Add<AudioSource>(shell);
            foreach (GameObject part in new[] { bulletObj, shell })
            {
                Add<MeshRenderer>(Make("Line02", part.transform, 0, 0, 0));
                Add<MeshRenderer>(Make("Line03", part.transform, 0, 0, 0));
            }
            Make("EjectSlot", gun, 0.1f, 0, 0);
            Make("EjectSlotVector", gun, 0.15f, 0.02f, 0);
            // A mesh path split on '/' makes or reuses the middle objects, so the Dragunov's four
            // meshes share one Sniper child; names without '/' go straight under the gun.
            foreach (string mesh in g.meshes)
            {
                Transform parent = gun;
                string[] path = mesh.Split('/');
                for (int i = 0; i < path.Length - 1; i++)
                    parent = parent.FindChild(path[i]) ?? Make(path[i], parent, 0, 0, 0).transform;
                Add<MeshRenderer>(Make(path[path.Length - 1], parent, 0, 0, 0));
            }
            if (g.gun == "Rocket") Add<Detonator>(Make("Detonator", gun, 0, 0, -0.5f));
        }
        Add<Renderer>(Make("swat_Military_Male_Lod_1", s.transform, 0, 0, 0), r => r.material.mainTexture = (Texture)Resources.Load("Swat_Male_D_1024"));
        Add<AudioSource>(Make("HeadShot", s.transform, 0, 0, 0));
        Add<AudioSource>(Make("Bullet", s.transform, 0, 0, 0));
        // Hit colliders, clear of the soldier's own line of fire at 1.4.
        Collider(Make("Head", s.transform, 0, 1.7f, 0, "Head"), 0.15f);
        // The head sphere spans 1.55 to 1.85 in height. The body sphere reaches 1.5, but its
        // centre at (0, 1.1, 0) is 0.5 from the weapon at (0, 1.4, 0.4), beyond its 0.4 radius.
        Collider(Make("Body", s.transform, 0, 1.1f, 0, "Body"), 0.4f);
        Collider(Make("Hand", s.transform, -0.45f, 1.0f, 0, "Hand"), 0.1f);
        Collider(Make("Leg", s.transform, 0, 0.4f, 0, "Leg"), 0.3f);
        Make("CamSlotStand", s.transform, 0, 1.6f, 0.3f);
        Make("CamSlotRun", s.transform, 0, 2.2f, -2f);
        Make("CamSlotCrouch", s.transform, 0, 1.1f, 0.3f);
        Make("CamSlotLie", s.transform, 0, 0.5f, 0.3f);
        Make("CamSlotGrenade", s.transform, 0, 2f, -1.5f);
        return s;
    }

    /// <summary>
    /// The menu camera stands 6 back from and 1.5 above the soldier at the origin and carries
    /// level0; the soldier gets no waypoints and firstLevel true.
    /// </summary>
    static void BuildMenu()
    {
        GameObject cam = Make("Main Camera", null, 0, 1.5f, -6, "MainCamera");
        Add<Camera>(cam);
        Add<AudioSource>(cam);
        Add<level0>(cam);
        Soldier(true, new GameObject[0]);
        GameObject music = Make("Music", null, 0, 0, 0);
        Add<AudioSource>(music);
        Add<AwakeObject>(music);
    }

    /// <summary>
    /// Places eight points on an ellipse centred on the ground, with radii width/3 and length/3;
    /// for nuke (40 by 80), Point0 at angle 0 lands at (20, 0, 66.7). stayHereFor cycles 2, 3, 4;
    /// lying is allowed at points 0, 3 and 6, and crouching at 1, 3, 5 and 7.
    /// </summary>
    static void BuildLevel(int level, float width, float length)
    {
        // A ring of waypoints around the middle; every third allows lying, every other crouching.
        GameObject[] points = new GameObject[8];
        for (int i = 0; i < points.Length; i++)
        {
            float a = i * Mathf.PI * 2 / points.Length;
            int n = i;
            points[i] = Make("Point" + i, null, width / 2 + width / 3 * Mathf.Sin(a), 0, length / 2 + length / 3 * Mathf.Cos(a));
            Add<Point>(points[i], p => { p.stayHereFor = 2 + n % 3; p.bCanLie = n % 3 == 0; p.bCanCrouch = n % 2 == 1; });
        }
        // This camera holds the NavigationPoints that Health finds through "Main Camera" for
        // respawn start points, and its camera component gets the level number and view 2.
        GameObject cam = Make("Main Camera", null, width / 2, 3, 0, "MainCamera");
        Add<Camera>(cam);
        Add<AudioSource>(cam);
        Add<camera>(cam, c => { c.level = level; c.cameraView = 2; });
        Add<MatchStart>(cam);
        Add<NavigationPoints>(cam, n => n.wayArr = points);
        Soldier(false, points);
        Add<Terrain>(Make("Terrain", null, 0, 0, 0), t => t.terrainData.size = new Vector3(width, 0, length));
        // The Swat start is 8 in from the near edge, and the terrorist start is 8 in from the far
        // edge, turned 180 to face back; for nuke they are (16, 0, 8) and (16, 0, 72).
        Make("SwatStart", null, width / 2 - 4, 0, 8);
        Make("TerroristStart", null, width / 2 - 4, 0, length - 8).transform.rotation = Quaternion.Euler(0, 180, 0);

        // Templates stand away from play.
        GameObject chopper = Make("Chopper", null, -300, 20, -300, "Copter");
        Add<copter>(chopper);
        Add<HealthCopter>(chopper);
        Add<AudioSource>(chopper);
        Add<Animation>(chopper);
        Collider(chopper, 1.5f);
        foreach (var side in new[] { ("BulltetLeft", -4f), ("BulltetRight", 4f) })
        {
            GameObject b = Make(side.Item1, chopper.transform, side.Item2, -1, 1);
            Add<bulletCopter>(b);
            Add<bulletColliderCopter>(b);
            Projectile(b, 1.7f);
        }
        Add<AudioSource>(Make("Shot", chopper.transform, 0, 0, 0));
        Add<AudioSource>(Make("Hit", chopper.transform, 0, 0, 0));
        Add<ParticleEmitter>(Make("SmokeCopter", chopper.transform, 0, 0, 0));
        Add<RotateMe>(Make("Rotor", chopper.transform, 0, 1.5f, 0), r => { r.rotationSpeed = 1000; r.AxisX = false; r.AxisY = true; });

        GameObject dog = Make("Dog", null, -100, 0, -100, "Dog");
        // The dog is locked, so Dog.Update returns at once and the template never moves.
        Add<Dog>(dog, d => d.bLocked = true);
        Collider(dog, 0.6f);
        Add<AudioSource>(Make("Howl", dog.transform, 0, 0, 0));

        // Grenade.Update does nothing until bCanExplode is set, so this template stays put;
        // Explosion keeps its Detonator in a child named Detonator, the name Grenade looks up on
        // its copy.
        GameObject grenade = Make("Grenade", null, -60, 0, -60);
        Add<Grenade>(grenade);
        Add<Rigidbody>(grenade);
        Add<Detonator>(Make("Detonator", Make("Explosion", null, -70, 0, -70).transform, 0, 0, 0));
        Add<Smoke>(Make("Smoke", null, -80, 0, -80));
        for (int i = 1; i <= 4; i++) Make("Hole" + i, null, -90, 0, -90);
        Make("Sparks", null, -90, 0, -90);
        Make("Blood", null, -90, 0, -90);
        Make("SparksCopter", null, -90, 0, -90);
        Add<BulletPath>(Make("BulltetPath", null, -90, 0, -90));
    }
}
