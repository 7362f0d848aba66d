using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's actions on what a level holds: attacking a breakable or a squashable, shooting a
/// wall, carrying and throwing seeds and other carryables, walking into a color fade, paddling and
/// diving in a pool.
/// </summary>
public class PlayerActionTests
{
    // Ground whose mesh collider reads as the named material, its top 0.02 above the floor.
    static void Ground(string material, Player player, Vector3 offset)
    {
        GameObject go = SceneParts.Object("Ground" + material, GlobalHub.Instance.GetArea().transform, typeof(MeshRenderer), typeof(MeshCollider));
        go.transform.position = player.transform.position + offset + new Vector3(0, -0.48f, 0);
        go.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = material } };
        MeshCollider mc = go.GetComponent<MeshCollider>();
        mc.sharedMesh = new Mesh();
        mc.boundsSize = new Vector3(6, 1, 10);
    }

    // A seed lying at the offset, growing its plant on "Grass".
    static Seed MakeSeed(Player player, Vector3 offset, Transform prefabs)
    {
        GameObject go = Engine.Pickup("Seed", player, offset);
        Seed seed = go.AddComponent<Seed>();
        seed.acceptedMaterials = new System.Collections.Generic.List<Material> { new Material { name = "Grass" } };
        seed.acceptedWallMaterials = new System.Collections.Generic.List<Material>();
        seed.breakParticles = SceneParts.Object("SeedBreak", prefabs, typeof(ParticleSystem));
        Plant plant = SceneParts.Add<Plant>("Plant", prefabs);
        plant.gameObject.AddComponent<CapsuleCollider>();
        plant.grow = SceneParts.Sound("Grow", plant.transform).gameObject.AddComponent<AudioSolo>();
        plant.shrink = SceneParts.Sound("Shrink", plant.transform).gameObject.AddComponent<AudioSolo>();
        SceneParts.Add<Animator>("Model", plant.transform);
        seed.plant = plant.gameObject;
        return seed;
    }

    static int Live(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<GameObject>().Count(g => g.name == name);
    }

    [Fact]
    public void AttackBreaksABreakableOnlyWithTheSkill()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Engine.WriteSave(1, s => { });
        Engine.WriteSave(2, s => s.SetFlag("SKILL_ATTACK", true));

        for (int slot = 1; slot <= 2; slot++)
        {
            Player player = Engine.StartGame(slot);
            GameObject particles = SceneParts.Object("Shards", SceneParts.PrefabHolder(), typeof(ParticleSystem));
            GameObject crate = Engine.Box("Crate", player, new Vector3(0, 0.5f, 1f), new Vector3(1, 1, 0.5f), false, typeof(TwoStateExists));
            crate.GetComponent<TwoStateExists>().flag = "CRATE_BROKEN";
            Material mat = new Material { name = "crate" };
            SceneParts.Add<MeshRenderer>("Mesh", crate.transform).sharedMaterials = new[] { mat };
            Breakable breakable = crate.AddComponent<Breakable>();
            breakable.breakParticles = particles;
            breakable.friends = new Breakable[0];

            // The swing hits from its 10th tick.
            Engine.Frames("Action");
            bool flag = false;
            for (int i = 0; i < 30 && !flag; i++)
            {
                Engine.Frames("");
                flag = GlobalHub.Instance.GetSave().GetFlag("CRATE_BROKEN").On();
            }
            if (slot == 1)
            {
                // Without the skill the action does nothing.
                Assert.False(flag);
                Assert.NotEqual("Attack", Engine.Anim(player).CurrentState);
                Engine.Frames("x300");
                Assert.True(crate);
                continue;
            }

            // Hit: grey and flag set at once; after the break timer it goes, leaving particles.
            Assert.True(flag);
            Assert.True(crate);
            Assert.Equal(Color.grey, crate.GetComponentInChildren<MeshRenderer>().sharedMaterial.GetColor("_Screen"));
            Assert.NotEqual(Color.grey, mat.GetColor("_Screen"));
            Engine.Frames("x30");
            Assert.False(crate);
            Assert.Equal(1, Live("Shards(Clone)"));
        }
        Engine.NoExceptions();
    }

    [Fact]
    public void AnAttackSquashesAChildMeshThatEasesBackToItsOwnScale()
    {
        Player player = Engine.StartWithSave(s => s.SetFlag("SKILL_ATTACK", true));
        GameObject post = Engine.Box("Post", player, new Vector3(0, 0.5f, 1f), new Vector3(1, 1, 0.5f), false, typeof(WhackableGeneric));
        Transform mesh = SceneParts.Add<MeshRenderer>("Mesh", post.transform).transform;
        mesh.localScale = new Vector3(2, 2, 2);
        Engine.Frames("x2");

        // The swing squashes the child mesh relative to its own scale.
        Engine.Frames("Action");
        for (int i = 0; i < 30 && mesh.localScale.y <= 2.01f; i++)
        {
            Engine.Frames("");
        }
        Assert.True(mesh.localScale.y > 2.2f && mesh.localScale.x < 1.9f, "squashed to " + mesh.localScale);

        // It eases back to 2, not to the parent's 1.
        Engine.Frames("x120");
        Assert.Equal(2, mesh.localScale.y, 2);
        Assert.Equal(2, mesh.localScale.x, 2);
        Engine.NoExceptions();
    }

    [Fact]
    public void AProjectilePopsOnAWall()
    {
        Player player = Engine.StartWithSave(s => s.SetFlag("SKILL_PROJECTILE", true));
        GameObject wall = Engine.Box("Wall", player, new Vector3(0, 1, 6), new Vector3(10, 2, 1), false);

        // Hold Shoot to aim, release to fire: the shot flies forward.
        Engine.Frames("Shoot", "x10 Shoot", "x5");
        Projectile shot = UnityEngine.Object.FindObjectOfType<Projectile>();
        Assert.NotNull(shot);
        Assert.True(shot.transform.position.z > player.transform.position.z + 1);

        // It reaches the wall and pops with particles.
        Engine.Frames("x20");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Projectile>());
        Assert.Equal(1, Live("ProjectileBurst(Clone)"));
        Assert.True(wall);
        Engine.NoExceptions();
    }

    [Fact]
    public void AThrownSeedGrowsOnGrassAndBreaksOnRock()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Engine.WriteSave(1, s => { });

        foreach (string ground in new[] { "Grass", "Rock" })
        {
            Player player = Engine.StartGame(1);
            Transform prefabs = SceneParts.PrefabHolder();
            Ground(ground, player, new Vector3(0, 0, 4));
            Seed seed = MakeSeed(player, new Vector3(0, 0.2f, 0.6f), prefabs);
            Engine.Frames("x2");

            // Interact facing the seed picks it up.
            Engine.Frames("Interact", "x10");
            Assert.Same(player.transform, seed.transform.parent.parent.parent);

            // Hold Action to wind up, release to throw.
            Debug.lines.Clear();
            Engine.Frames("x20 Action", "x90");
            Assert.False(seed);
            if (ground == "Grass")
            {
                // The plant grows where the seed landed, ahead of the player.
                Plant plant = UnityEngine.Object.FindObjectOfType<Plant>();
                Assert.True(plant.transform.position.z > player.transform.position.z + 1.5f);
                Assert.Equal(0, Live("SeedBreak(Clone)"));
            }
            else
            {
                Assert.Contains("Material Rock (Instance) is not growable", Debug.lines);
                Assert.Equal(0, Live("Plant(Clone)"));
                Assert.Equal(1, Live("SeedBreak(Clone)"));
            }
        }
        Engine.NoExceptions();
    }

    [Fact]
    public void ACarryableThrownAgainAfterLandingShowsItsShadow()
    {
        Player player = Engine.StartEmptySave();
        GameObject go = Engine.Pickup("Pot", player, new Vector3(0, 0.2f, 0.6f));
        Carryable pot = go.AddComponent<Carryable>();
        pot.breaks = false;
        pot.hVel = 0;
        Shadow shadow = SceneParts.Add<Shadow>("Shadow", go.transform);
        shadow.owner = go;

        // Pick it up and throw it: it lands on the floor and its shadow hides.
        Engine.Frames("x2", "Interact", "x10", "x20 Action", "x60");
        Assert.False(player.IsCarrying());
        Assert.False(shadow.gameObject.activeSelf);

        // Walk up to it, pick it up and throw again: the shadow shows while it flies.
        Engine.Frames("x20 Move=0,1", "x5", "Interact", "x10");
        Assert.True(player.IsCarrying());
        Engine.Frames("x20 Action", "x2");
        Assert.False(player.IsCarrying());
        Assert.True(shadow.gameObject.activeSelf);
        Engine.NoExceptions();
    }

    [Fact]
    public void WalkingIntoAColorFadeKeepsEachVertexAlpha()
    {
        Player player = Engine.StartEmptySave();
        GameObject wall = SceneParts.Object("Wall", GlobalHub.Instance.GetArea().transform, typeof(MeshCollider));
        wall.transform.position = player.transform.position + new Vector3(8, 0, 0);
        Mesh mesh = new Mesh { colors32 = new[] { new Color32(255, 255, 255, 200), new Color32(200, 100, 0, 120) } };
        wall.GetComponent<MeshCollider>().sharedMesh = mesh;
        ChangeColor fade = wall.AddComponent<ChangeColor>();
        Engine.Box<ActivationTrigger>("Zone", player, new Vector3(0, 0.5f, 2), new Vector3(4, 2, 1), true).activation = fade;
        Engine.Frames("x2");

        // Walk in: the colors fade toward toColor, each vertex keeping its alpha.
        Engine.Frames("x20 Move=0,1", "x40");
        Color32 to = fade.toColor;
        Color32[] colors = mesh.colors32;
        Assert.True(Mathf.Abs(colors[0].r - to.r) < 10 && Mathf.Abs(colors[1].g - to.g) < 10, "at " + colors[0] + " " + colors[1]);
        Assert.Equal(200, colors[0].a);
        Assert.Equal(120, colors[1].a);
        Engine.NoExceptions();
    }

    [Fact]
    public void WalkingIntoAPoolPaddlesAndRollDives()
    {
        Player player = Engine.StartEmptySave();
        GameObject pool = Engine.Box("Pool", player, new Vector3(0, 0.5f, 3), new Vector3(6, 1, 3), true);
        pool.tag = "Water";
        Animator anim = Engine.Anim(player);

        // Walk in: paddling at the surface.
        Engine.Frames("x40 Move=0,1", "x5");
        Assert.True(player.IsPaddling());
        Assert.False(player.IsUnderwater());
        Assert.Equal("Paddle", anim.CurrentState);

        // Roll goes under: the music is muffled.
        Engine.Frames("Roll", "x60");
        Assert.False(player.IsPaddling());
        Assert.True(player.IsUnderwater());
        Assert.True(GlobalHub.Instance.musicHandler.GetComponent<AudioLowPassFilter>().cutoffFrequency < 11000);
        Engine.NoExceptions();
    }
}
