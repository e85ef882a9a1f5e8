/*
 * Holds the mute flag and the BGM, voice and effect levels that SoundManager copies onto its
 * sources.
 */
using UnityEngine;

public class SoundVolume
{
    public bool Mute;
    public float BGM = 1.0f;
    public float Voice = 1.0f;
    public float SE = 1.0f;

    public void Init()
    {
        BGM = 1.0f;
        Voice = 1.0f;
        SE = 1.0f;
        Mute = false;
    }
}
