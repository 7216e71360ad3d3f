/*
 * Each test instance writes a three-byte raw file under a fresh temporary root, registers its own
 * Saheb body and runs Start once. Tick then places a new active vessel a given distance along x
 * from a fixed surface point on Saheb and runs FixedUpdate. The tests check how the bytes are
 * turned into samples, where the sound is placed, and how volume and playing follow the vessel's
 * distance.
 */
using System.IO;
using AudioPlayer1;
using UnityEngine;
using Xunit;

public class Audio1Tests
{
    private readonly Audio1 addOn = new GameObject().AddComponent<Audio1>();
    private readonly CelestialBody saheb = new() { name = "Saheb" };
    private readonly AudioSource source;

    public Audio1Tests()
    {
        string file = Path.Combine(KSPUtil.ApplicationRootPath = Directory.CreateTempSubdirectory().FullName, "Almajara/MiscConfigs/storyshenanigans/Gotoahmar.raw");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, new byte[] { 0, 64, 255 });
        // Bodies is static and shared by all tests, so it is replaced rather than added to,
        // leaving only this instance's Saheb.
        FlightGlobals.Bodies = new() { saheb };
        addOn.Start();
        source = addOn.gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// The double-precision surface point is cast to float so it can be compared with transform
    /// positions.
    /// </summary>
    private Vector3 Anchor => (Vector3)saheb.GetWorldSurfacePosition(63.0950012073209, -90.0799971745093, 2776.79631797934);

    private void Tick(float distance)
    {
        // A fresh vessel starts at the zero position, so only the two lines below set where it is.
        FlightGlobals.ActiveVessel = new GameObject().AddComponent<Vessel>();
        FlightGlobals.ActiveVessel.transform.position = Anchor;
        // Only x is shifted, so the vessel's distance from the anchor equals the distance
        // argument.
        FlightGlobals.ActiveVessel.transform.position.x += distance;
        addOn.FixedUpdate();
    }

    [Fact]
    public void LoopsTheFile()
    {
        // The bytes 0, 64 and 255 map to b / 128 − 1, which gives −1, −0.5 and 127 / 128 =
        // 0.9921875.
        Assert.Equal(new[] { -1f, -0.5f, 0.9921875f }, source.clip.data);
        Assert.True(source.loop && source.isPlaying);
    }

    [Fact]
    public void AnchorsTheSoundOnSaheb()
    {
        saheb.name = "Other";
        FlightGlobals.ActiveVessel = null;
        // With no body named Saheb and no active vessel, FixedUpdate leaves the position at zero
        // without throwing.
        addOn.FixedUpdate();
        Assert.Equal(new Vector3(), addOn.transform.position);
        saheb.name = "Saheb";
        Tick(1);
        Assert.Equal(Anchor, addOn.transform.position);
    }

    [Fact]
    public void FadesInNearTheVessel()
    {
        Tick(50);
        Assert.Equal(0.75, source.volume, 6);
        // Playing is cleared by hand, so the last assertion shows that moving back to 50 starts
        // playback again.
        source.isPlaying = false;
        Tick(200);
        Assert.Equal(0, source.volume);
        Assert.False(source.isPlaying);
        Tick(50);
        Assert.True(source.isPlaying);
    }
}
