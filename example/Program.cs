// Does the game's part for one flight scene.
using System;
using AudioPlayer1;
using UnityEngine;

// The root path comes from the first argument, or the current directory when none is given.
KSPUtil.ApplicationRootPath = args.Length > 0 ? args[0] : ".";
FlightGlobals.Bodies.Add(new CelestialBody { name = "Saheb" });
FlightGlobals.ActiveVessel = new GameObject().AddComponent<Vessel>();
Audio1 addOn = new GameObject().AddComponent<Audio1>();
// Start runs before FixedUpdate, the same order the tests use, and both run once here.
addOn.Start();
addOn.FixedUpdate();
AudioSource source = addOn.gameObject.GetComponent<AudioSource>();
Vector3 p = addOn.transform.position;
Console.WriteLine($"{source.clip.data.Length} samples, loop {source.loop}, playing {source.isPlaying}, volume {source.volume}, at {p.x} {p.y} {p.z}");
