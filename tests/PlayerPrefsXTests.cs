/*
 * Writes each PlayerPrefsX array type and a Vector3 into cleared PlayerPrefs and reads them back.
 * It also checks defaults for missing keys, and that an empty write returns false and keeps the
 * stored value.
 */
using UnityEngine;
using Xunit;

public class PlayerPrefsXTests {
    [Fact]
    public void EachKindOfArrayIsWrittenAndReadBack() {
        PlayerPrefs.DeleteAll();
        Assert.True(PlayerPrefsX.SetBoolArray("bools", true, false, true));
        Assert.True(PlayerPrefsX.SetIntArray("ints", 3, -1, 40));
        Assert.True(PlayerPrefsX.SetFloatArray("floats", 1.5f, -0.25f));
        // A space and an empty entry must both come back unchanged.
        Assert.True(PlayerPrefsX.SetStringArray("strings", "a b", "", "c"));
        // This overload takes its own separator char, and the read must pass the same char.
        Assert.True(PlayerPrefsX.SetStringArray("pipes", '|', "x", "y"));
        Assert.True(PlayerPrefsX.SetVector3("vector", new Vector3(1, 2, 3)));

        Assert.Equal(new[] { true, false, true }, PlayerPrefsX.GetBoolArray("bools"));
        Assert.Equal(new[] { 3, -1, 40 }, PlayerPrefsX.GetIntArray("ints"));
        Assert.Equal(new[] { 1.5f, -0.25f }, PlayerPrefsX.GetFloatArray("floats"));
        Assert.Equal(new[] { "a b", "", "c" }, PlayerPrefsX.GetStringArray("strings"));
        Assert.Equal(new[] { "x", "y" }, PlayerPrefsX.GetStringArray("pipes", '|'));
        Assert.Equal(3f, PlayerPrefsX.GetVector3("vector").z);
    }

    [Fact]
    public void AMissingKeyGivesTheDefaultAndAnEmptyArrayIsNotWritten() {
        PlayerPrefs.DeleteAll();
        Assert.Empty(PlayerPrefsX.GetBoolArray("missing"));
        // Given a default and a length, a missing key yields that many copies of the default.
        Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("missing", true, 2));
        Assert.Equal(new[] { 7, 7, 7 }, PlayerPrefsX.GetIntArray("missing", 7, 3));
        Assert.Equal(new[] { 0.5f }, PlayerPrefsX.GetFloatArray("missing", 0.5f, 1));
        Assert.Equal(new[] { "-", "-" }, PlayerPrefsX.GetStringArray("missing", "-", 2));
        Assert.Equal(0f, PlayerPrefsX.GetVector3("missing").x);

        PlayerPrefsX.SetIntArray("kept", 1);
        // Writing no elements returns false and leaves the stored [1] in place.
        Assert.False(PlayerPrefsX.SetIntArray("kept"));
        Assert.Equal(new[] { 1 }, PlayerPrefsX.GetIntArray("kept"));
    }
}
