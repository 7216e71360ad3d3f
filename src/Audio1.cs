/*
 * Plays a looping raw sound file during flight from a fixed surface point on the body named Saheb,
 * louder the closer the active vessel is. Start reads the bytes and builds a streamed clip whose
 * read callback turns them into samples. FixedUpdate moves the object to that point each physics
 * tick and sets the volume from the distance.
 */
using UnityEngine;
using System.IO;

namespace AudioPlayer1
{
    [KSPAddon(KSPAddon.Startup.Flight, false)]
    public class Audio1 : MonoBehaviour
    {
        private AudioSource source;
        private int position = 0;
        private const int samplerate = 44100;
        private byte[] Audio1Data;

        public void Start()
        {
            string soundFilePath = Path.Combine(KSPUtil.ApplicationRootPath, "Almajara/MiscConfigs/storyshenanigans/Gotoahmar.raw");
            Audio1Data = File.ReadAllBytes(soundFilePath);

            // Clip length is the byte count because each byte is one mono sample at 44100 Hz.
            AudioClip clip = AudioClip.Create("Sound", Audio1Data.Length, 1, samplerate, false, OnAudioRead, OnAudioSetPosition);

            source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = true;
            source.Play();
        }

        void OnAudioRead(float[] data)
        {
            for (int i = 0; i < data.Length; ++i)
            {
                // Each unsigned byte is centred on 128 and scaled, so 0 gives -1, 128 gives 0 and
                // 255 about 0.99. The modulo wraps the read position back to the start of the
                // data.
                data[i] = (Audio1Data[position % Audio1Data.Length] - 128) / 128f;
                position++;
            }
        }

        void OnAudioSetPosition(int newPosition)
        {
            position = newPosition;
        }
        public void FixedUpdate()
        {
            CelestialBody saheb = null;
            foreach (CelestialBody body in FlightGlobals.Bodies)
            {
                // If several bodies share this name, the last one found is used.
                if (body.name == "Saheb")
                {
                    saheb = body;
                }

            }
            if (saheb != null)
            {
                double latitude = 63.0950012073209;
                double longitude = -90.0799971745093;
                double altitude = 2776.79631797934;

                Vector3d point = saheb.GetWorldSurfacePosition(latitude, longitude, altitude);
                gameObject.transform.position = (Vector3)point;
            }
            else
            {
                // Without Saheb the object stays where it was and the volume keeps its last value.
                return;
            }


            Vector3d soundPosition = gameObject.transform.position;
            Vector3d vesselPosition = FlightGlobals.ActiveVessel.transform.position;

            float maxDistance = 200;
            float distance = (float)Vector3d.Distance(vesselPosition, soundPosition);
            // Volume follows the distance every tick, 0 from 200 on. For example, a distance of 50
            // gives 1 - 50/200 = 0.75.
            source.volume = Mathf.Clamp01(1 - distance / maxDistance);

            if (distance < maxDistance) //fade in
            {
                if (!source.isPlaying)
                {
                    source.Play();

                }

            }



        }
    }
}
