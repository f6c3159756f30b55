/*
 * Drives Program's scenes frame by frame through Engine.Frame and Engine.Send, then checks what
 * can be observed: sprite alpha, transform scale, collider enabled flags and active flags. Each
 * test builds its own objects with Program's helpers.
 */
using UnityEngine;
using Xunit;

public class WaveTests
{
    /// <summary>
    /// The wave sprite's alpha, compared against 0.5 to detect fading or flicker.
    /// </summary>
    static float Alpha(Wave wave) => wave.GetComponent<SpriteRenderer>().color.a;

    [Theory]
    [InlineData(false, 5)]
    [InlineData(true, 10)]
    public void WaveGrowsFadesAndResets(bool doublePower, float scale)
    {
        Wave wave = Program.MakeWave("Player", Notes.C);
        wave.DoublePower = doublePower;
        // Expects alpha 0.5 after 0.5 s, scale 5 after 1 s (10 with DoublePower), and an inactive
        // wave with zero scale after two more 0.1 s frames.
        Engine.Frame(0.5f, wave.gameObject);
        Assert.Equal(0.5f, Alpha(wave), 3);
        Engine.Frame(0.5f, wave.gameObject);
        Assert.Equal(scale, wave.transform.localScale.x, 3);
        Engine.Frame(0.1f, wave.gameObject);
        Engine.Frame(0.1f, wave.gameObject);
        Assert.False(wave.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, wave.transform.localScale);
    }

    [Theory]
    [InlineData("Player", "Enemy", true)]
    [InlineData("Enemy", "Player", true)]
    [InlineData("Player", "Player", false)]
    public void WaveHurtsAllButItsOwnersSide(string owner, string target, bool hurts)
    {
        GameObject hit = Program.MakeWave(target, Notes.C).OwnerObject;
        for (int i = 0; i < 3; i++)
        {
            Program.Hit(Program.MakeWave(owner, Notes.C), hit);
            // With hurts, the target stays active after hits one and two (i = 0, 1) and goes
            // inactive on the third, matching three health points; otherwise it stays active.
            Assert.Equal(!hurts || i < 2, hit.activeSelf);
        }
    }

    [Theory]
    [InlineData(Notes.C, true)]
    [InlineData(Notes.D, false)]
    public void PlayerWaveOpensLockOfPlayersNote(Notes note, bool opens)
    {
        Lock @lock = new GameObject().AddComponent<Lock>();
        @lock.Note = note;
        Wave wave = Program.MakeWave("Player", Notes.C);
        Engine.Frame(0.1f, wave.gameObject);
        Program.Hit(wave, @lock.gameObject);
        Engine.Frame(0.1f, wave.gameObject);
        // A matching note is expected to deactivate the lock, disable the wave's collider and dim
        // it below 0.5 alpha.
        Assert.Equal(opens, !@lock.gameObject.activeSelf);
        Assert.Equal(opens, !wave.GetComponent<Collider2D>().enabled);
        Assert.Equal(opens, Alpha(wave) < 0.5f);
    }

    [Theory]
    [InlineData("Player", "Enemy", Notes.C, true, true)]
    [InlineData("Player", "Player", Notes.C, false, false)]
    [InlineData("Player", "Enemy", Notes.D, false, false)]
    [InlineData("Enemy", "Enemy", Notes.D, false, true)]
    [InlineData("Enemy", "Enemy", Notes.C, false, false)]
    public void WavesThatMeet(string owner, string otherOwner, Notes otherNote, bool silenced, bool flickers)
    {
        Wave wave = Program.MakeWave(owner, Notes.C);
        Wave other = Program.MakeWave(otherOwner, otherNote);
        Engine.Frame(0.1f, other.gameObject);
        // Only the other wave is ticked, and its collider and alpha are read afterwards; for
        // example, a player C wave meeting an enemy C wave silences it and makes it flicker.
        Engine.Send(wave, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
        Engine.Frame(0.1f, other.gameObject);
        Assert.Equal(silenced, !other.GetComponent<Collider2D>().enabled);
        Assert.Equal(flickers, Alpha(other) < 0.5f);
    }

    [Fact]
    public void WorldFadesAndGivesWayToTheNext()
    {
        World_Expansion world = Program.MakeWorld();
        world.Expand();
        // 48 frames of 0.1 s total 4.8 s, one frame short of the switch. The 49th activates the
        // next world, and the old world must survive 3.9 s more and be gone after a further 0.1 s.
        for (int frame = 0; frame < 48; frame++)
        {
            Engine.Frame(0.1f, world.gameObject);
        }
        Assert.False(world.next_world.activeSelf);
        Engine.Frame(0.1f, world.gameObject);
        Assert.True(world.next_world.activeSelf && world.GetComponentInChildren<SpriteRenderer>().color.a <= 0.01f);
        Engine.Frame(3.9f, world.gameObject);
        Assert.True(world.gameObject != null);
        Engine.Frame(0.1f, world.gameObject);
        Assert.True(world.gameObject == null);
    }
}
