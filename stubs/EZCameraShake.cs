// Replacement for the EZCameraShake camera-shake plug-in (no package registry serves it), written
// from what the game's scripts call: a shaker on the camera that offsets it each frame by the sum of
// its live shakes, each shake with its own magnitude, roughness and fades.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        /// <summary>How far one unit of magnitude moves the camera.</summary>
        public float PositionInfluence = 0.05f;
        readonly List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
        Vector3 restPosition;

        public IReadOnlyList<CameraShakeInstance> ShakeInstances => shakes;

        void Awake()
        {
            Instance = this;
            restPosition = transform.localPosition;
        }

        /// <summary>Fades in, then straight out again, and is dropped when done.</summary>
        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            CameraShakeInstance shake = StartShake(magnitude, roughness, fadeInTime);
            shake.DeleteOnInactive = true;
            shake.FadeOutAfterFadeIn = fadeOutTime;
            return shake;
        }

        /// <summary>Fades in and holds until faded out.</summary>
        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
        {
            var shake = new CameraShakeInstance(magnitude, roughness);
            shake.StartFadeIn(fadeInTime);
            shakes.Add(shake);
            return shake;
        }

        void Update()
        {
            Vector3 offset = Vector3.zero;
            foreach (CameraShakeInstance shake in shakes) offset = offset + shake.Tick(Time.deltaTime);
            shakes.RemoveAll(s => s.DeleteOnInactive && s.Inactive);
            transform.localPosition = restPosition + offset * PositionInfluence;
        }
    }

    public class CameraShakeInstance
    {
        readonly float seed;
        float tick, fade, rate;
        internal float? FadeOutAfterFadeIn;
        public float Magnitude, Roughness, ScaleMagnitude = 1;
        public bool DeleteOnInactive;

        internal CameraShakeInstance(float magnitude, float roughness)
        {
            Magnitude = magnitude;
            Roughness = roughness;
            seed = UnityEngine.Random.Range(0f, 100f);
        }

        public float CurrentFade => fade;
        internal bool Inactive => fade <= 0 && rate <= 0;

        /// <summary>Fades in over the seconds given (at once for 0).</summary>
        public void StartFadeIn(float seconds)
        {
            if (seconds > 0) rate = 1 / seconds; else { fade = 1; rate = 0; }
        }

        public void StartFadeOut(float seconds)
        {
            FadeOutAfterFadeIn = null;
            if (seconds > 0) rate = -1 / seconds; else { fade = 0; rate = 0; }
        }

        internal Vector3 Tick(float deltaTime)
        {
            fade = Mathf.Clamp01(fade + rate * deltaTime);
            if (rate < 0 && fade <= 0) rate = 0;
            if (fade >= 1 && FadeOutAfterFadeIn is float fadeOut) StartFadeOut(fadeOut);
            else if (fade >= 1) rate = 0;
            tick += deltaTime * Roughness;
            Vector3 noise = new Vector3(Mathf.Sin(tick + seed), Mathf.Sin(tick * 1.3f + seed * 2), Mathf.Sin(tick * 0.7f + seed * 3));
            return noise * Magnitude * ScaleMagnitude * fade;
        }
    }
}
