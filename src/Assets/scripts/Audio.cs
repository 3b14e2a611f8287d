/*
 * A static sound player that creates a new GameObject with an AudioSource for each clip it plays.
 * With allowMultiple, the default, the source plays on its own and carries an
 * AutoDestroyAudioSource. Without it, the clip is recorded under an integer category and is not
 * started again while it stays recorded; OnAudioClipFinished or ClearAll removes the record.
 * Category 0 is silenced by GameController.soundEnabled and category 1 by musicEnabled. Mute only
 * changes recorded sources.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Audio
{
    private class AudioInfo
    {
        public AudioSource	audioSource;
        public float		volume = 1.0f;
    }

    static Audio() { }

    /// <summary>
    /// Maps category to clip to source info, and holds only sounds started with allowMultiple
    /// false.
    /// </summary>
    private static Dictionary<int, Dictionary<AudioClip, AudioInfo>> categories = new Dictionary<int, Dictionary<AudioClip, AudioInfo>>();

    public static void PlaySound(AudioClip sound, float volume = 1, bool allowMultiple = true, int category = 0, bool loop = false)
    {
        if (sound == null) return;

        // The requested volume is kept so that Mute(false) can restore it. Example:
        // PlaySound(clip, 0.5f, false, 1) with music disabled starts at volume 0 but stores 0.5.
        float inputVolume = volume;

        if (category == 0 && !GameController.instance.soundEnabled) volume = 0;
        if (category == 1 && !GameController.instance.musicEnabled) volume = 0;

        // This path never touches categories, so Mute and OnAudioClipFinished do not affect these
        // sources, and the loop argument is ignored.
        if (allowMultiple)
        {
            AudioSource audioSource = CreateAudioSource("[AudioSource]", true);
            audioSource.clip = sound;
            audioSource.volume = volume;
            audioSource.Play();

            return;
        }

        Dictionary<AudioClip, AudioInfo> assignedAudioInfos = null;
        categories.TryGetValue(category, out assignedAudioInfos);

        if (assignedAudioInfos == null)
        {
            assignedAudioInfos = new Dictionary<AudioClip, AudioInfo>();
            categories.Add(category, assignedAudioInfos);
        }

        // If the clip is already recorded in this category, the call does nothing, even with a
        // different volume.
        if (!assignedAudioInfos.ContainsKey(sound))
        {
            AudioInfo newAudioInfo = new AudioInfo();

            // Looping sources get no AutoDestroyAudioSource; ClearAll destroys them itself.
            AudioSource newAudioSource = CreateAudioSource("[AudioSource]", !loop);
            newAudioSource.clip = sound;
            newAudioSource.volume = volume;
            newAudioSource.loop = loop;
            newAudioSource.Play();

            newAudioInfo.audioSource = newAudioSource;
            newAudioInfo.volume = inputVolume;

            assignedAudioInfos.Add(sound, newAudioInfo);
        }
    }

    public static void Mute(bool state, int category = 0)
    {
        Dictionary<AudioClip, AudioInfo> assignedAudioInfos = null;
        categories.TryGetValue(category, out assignedAudioInfos);

        if (assignedAudioInfos != null)
        {
            foreach (KeyValuePair<AudioClip, AudioInfo> audioKVPs in assignedAudioInfos)
            {
                if (audioKVPs.Value != null)
                {
                    if (state) audioKVPs.Value.audioSource.volume = 0;
                    else audioKVPs.Value.audioSource.volume = audioKVPs.Value.volume;
                }
            }
        }
    }

    public static void OnAudioClipFinished(AudioClip clip)
    {
        foreach (var kvp in categories)
        {
            if (kvp.Value.ContainsKey(clip))
            {
                // Removes the clip only from the first category that contains it.
                kvp.Value.Remove(clip);

                break;
            }
        }
    }

    public static void ClearAll()
    {
        var autoDestroyAudios = GameObject.FindObjectsOfType<AutoDestroyAudioSource>();
        for (int i = 0; i < autoDestroyAudios.Length; ++i)
            autoDestroyAudios[i].DelayedDestroy();

        foreach (var kvp in categories)
            foreach (var audioInfo in kvp.Value.Values)
                if (audioInfo.audioSource != null && audioInfo.audioSource.loop)
                    GameObject.Destroy(audioInfo.audioSource.gameObject);

        // Non-looping recorded sources are left to destroy themselves; clearing the map lets every
        // clip be started again.
        categories.Clear();
    }


    private static AudioSource CreateAudioSource(string name = "", bool autoDestroy = true)
    {
        // PlaySound passes "[AudioSource]" as the name, so these objects are named "[AudioSource]
        // [AudioSource]".
        GameObject audioObj = new GameObject("[AudioSource] " + name);
        AudioSource audioSource = audioObj.AddComponent<AudioSource>();

        if (autoDestroy) audioObj.AddComponent<AutoDestroyAudioSource>();

        return audioSource;
    }
}
