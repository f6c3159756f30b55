/*
 * Builds small scenes and runs one scripted pass over them, printing what changed. MakeWave pairs
 * a wave object with an owner object whose tag and controller follow the owner string. MakeWorld
 * gives a world two child sprites and an inactive successor, and Hit fakes a collision through
 * Engine.Send. Main ticks only the objects it passes to Engine.Frame.
 */
using System;
using UnityEngine;

public static class Program
{
    public static Wave MakeWave(string owner, Notes note)
    {
        GameObject ownerObject = new GameObject { tag = owner }, gameObject = new GameObject { tag = "Wave" };
        // Only the "Player" owner gets a PlayerController holding the note; any other owner string
        // gets an EnemyController.
        if (owner == "Player")
        {
            ownerObject.AddComponent<PlayerController>().currentNote = note;
        }
        else
        {
            ownerObject.AddComponent<EnemyController>();
        }
        gameObject.AddComponent<SpriteRenderer>();
        gameObject.AddComponent<Collider2D>();
        Wave wave = gameObject.AddComponent<Wave>();
        wave.MaxRange = 5;
        // Under the stub's linear evaluation, alpha falls from 1 to 0 and the flicker curve rises
        // from 0 to 1, so both give 0.5 at time 0.5.
        wave.AlphaFalloff = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
        wave.FlikerCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        wave.Owner = owner;
        // Enum.Parse throws ArgumentException unless owner names an OwnerType member, so the owner
        // string must be a valid member name.
        wave.OwnerType = Enum.Parse<OwnerType>(owner);
        wave.OwnerObject = ownerObject;
        wave.WaveNote = note;
        return wave;
    }

    public static void Hit(Wave wave, GameObject other) => Engine.Send(wave, "OnCollisionEnter2D", new Collision2D { gameObject = other });

    public static World_Expansion MakeWorld()
    {
        World_Expansion world = new GameObject().AddComponent<World_Expansion>();
        // The world has no SpriteRenderer of its own, so GetComponentInChildren on it yields the
        // first of these two children.
        new GameObject().AddComponent<SpriteRenderer>().transform.SetParent(world.transform);
        new GameObject().AddComponent<SpriteRenderer>().transform.SetParent(world.transform);
        world.next_world = new GameObject();
        world.next_world.SetActive(false);
        return world;
    }

    public static void Main()
    {
        Wave wave = MakeWave("Player", Notes.C), enemyWave = MakeWave("Enemy", Notes.C);
        Lock @lock = new GameObject().AddComponent<Lock>();
        Engine.Frame(0.5f, wave.gameObject);
        Hit(wave, enemyWave.OwnerObject);
        Engine.Send(wave, "OnTriggerEnter2D", enemyWave.GetComponent<Collider2D>());
        Hit(wave, @lock.gameObject);
        Console.WriteLine($"Wave scale: {wave.transform.localScale.x}; enemy health: {enemyWave.OwnerObject.GetComponent<EnemyController>().Health}; enemy wave silenced: {!enemyWave.GetComponent<Collider2D>().enabled}; lock open: {!@lock.gameObject.activeSelf}");
        World_Expansion world = MakeWorld();
        world.Expand();
        while (!world.next_world.activeSelf)
        {
            Engine.Frame(0.1f, world.gameObject, wave.gameObject);
        }
        Console.WriteLine($"Wave gone: {!wave.gameObject.activeSelf}; next world active; old world gone: {world.gameObject == null}");
        Engine.Frame(4f, world.gameObject);
        Console.WriteLine($"Four seconds on, old world gone: {world.gameObject == null}");
    }
}
