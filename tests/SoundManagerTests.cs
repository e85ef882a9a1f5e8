/*
 * Builds a SoundManager with two BGM clips, one SE and one voice. It checks that the on/off
 * switches are saved and reread, and which play calls print a sound line.
 */
using UnityEngine;
using Xunit;

public class SoundManagerTests {
    /// <summary>
    /// Called again within a test so that the next Awake must read the switches saved by the
    /// previous manager.
    /// </summary>
    static SoundManager Make() {
        Engine.Reset();
        var sound = new GameObject("SoundManager") { tag = "SoundManager" }.AddComponent<SoundManager>();
        sound.BGM = new[] { new AudioClip { name = "main", length = 60 }, new AudioClip { name = "title", length = 60 } };
        sound.SE = new[] { new AudioClip { name = "get", length = 1 } };
        sound.Voice = new[] { new AudioClip { name = "voice", length = 1 } };
        return sound;
    }

    [Fact]
    public void SwitchesAreSavedAndReadByTheNextAwake() {
        PlayerPrefs.DeleteAll();
        var sound = Make();
        Assert.True(sound.isSoundActive() && sound.isSeActive());
        sound.ChangeSoundActive();
        sound.ChangeSEActive();
        sound = Make();
        Assert.False(sound.isSoundActive());
        Assert.False(sound.isSeActive());
        sound.ChangeSoundActive();
        sound.ChangeSEActive();
        // Switching both back on is saved too, and two further builds both read them as on.
        Assert.True(Make().isSoundActive() && Make().isSeActive());
    }

    [Fact]
    public void PlaysTheClipAskedForAndNothingPastTheEndOrWhileOff() {
        PlayerPrefs.DeleteAll();
        var sound = Make();
        // The repeated TITLE prints once. BUTTON lies past the single SE clip, and both NONE
        // values print nothing.
        Assert.Equal("sound: title\nsound: get\nsound: voice\n", Output.Of(() => {
            sound.PlayBGM(SoundManager.ENUM_BGM.TITLE);
            sound.PlayBGM(SoundManager.ENUM_BGM.TITLE);
            sound.PlaySE(SoundManager.ENUM_SE.GET);
            sound.PlayVoice(SoundManager.ENUM_VOICE.VOICE_0);
            sound.PlaySE(SoundManager.ENUM_SE.BUTTON);
            sound.PlaySE(SoundManager.ENUM_SE.NONE);
            sound.PlayVoice(SoundManager.ENUM_VOICE.NONE);
        }));
        // With music and effects both off, no play call may print.
        sound.StopBGM();
        sound.setSoundNonActive();
        sound.setSENonActive();
        Assert.Equal("", Output.Of(() => {
            sound.PlayBGM(SoundManager.ENUM_BGM.MAIN_MUSIC);
            sound.PlaySE(SoundManager.ENUM_SE.GET);
            sound.PlayVoice(SoundManager.ENUM_VOICE.VOICE_0);
        }));
    }
}
