// Stand-in for the VerticesEngine game engine: sound effects by key.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace VerticesEngine.Audio
{
    /// <summary>Sound effects loaded under game keys (any enum value or string) and played at the settings' volume.</summary>
    public static partial class vxAudioManager
    {
        static readonly Dictionary<string, SoundEffect> effects = new Dictionary<string, SoundEffect>();

        public static float SoundEffectVolume
        {
            get => vxSettings.SoundEffectVolume;
            set => vxSettings.SoundEffectVolume = value;
        }

        public static float MusicVolume
        {
            get => vxSettings.MusicVolume;
            set => vxSettings.MusicVolume = value;
        }

        static string Key(object key) => key?.GetType().FullName + "." + key;

        public static void LoadSoundEffect(ContentManager content, object key, string path)
        {
            effects[Key(key)] = content.Load<SoundEffect>(path);
        }

        static SoundEffect Get(object key)
        {
            if (key is SoundEffect given)
                return given;
            if (!effects.TryGetValue(Key(key), out var effect))
                effects[Key(key)] = effect = new SoundEffect(new byte[2205 * 2], 22050, AudioChannels.Mono);
            return effect;
        }

        /// <summary>A new instance of the sound, not yet playing.</summary>
        public static SoundEffectInstance CreateInstance(object key) => Get(key).CreateInstance();

        /// <summary>Plays the sound for an emitter; pitch is -1..1.</summary>
        public static SoundEffectInstance PlaySound(object emitter, object key, float volume = 1, float pitch = 0, bool allowMonoSounds = false)
        {
            return PlaySoundNow(key, volume * SoundEffectVolume, pitch);
        }

        public static SoundEffectInstance PlaySoundNow(object key, float volume = 1, float pitch = 0, bool isLooped = false, bool keepReference = false)
        {
            var instance = Get(key).CreateInstance();
            instance.Volume = Math.Clamp(volume, 0, 1);
            instance.Pitch = Math.Clamp(pitch, -1, 1);
            instance.IsLooped = isLooped;
            try { instance.Play(); }
            catch (InstancePlayLimitException) { }
            return instance;
        }
    }
}
