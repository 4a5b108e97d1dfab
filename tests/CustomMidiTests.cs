/*
 * Checks custom MIDI from a game folder. Each test writes numbered one-byte .mid files and a
 * readme into the save folder, then swaps the scene's loader for one reading that folder. Turning
 * custom MIDI on stops the ambience and plays the folder's songs, which page keys, next and
 * previous, and shuffle step through. Turning it off restores the ambience and hides the transport
 * UI. The theory checks that only .mid files are listed and that stepping wraps at both ends.
 */
using System;
using System.IO;
using System.Linq;
using MidiPlayerTK;
using UnityEngine;
using Xunit;

public class CustomMidiTests : GameTest {
    /// <summary>The game with its MIDI player reading a folder of the given files (content: one byte, the file's number).</summary>
    MidiLoadFromGameFolder MidiFolder(GameManager gm, int files) {
        string dir = Path.Combine(SaveDir, "MIDI");
        Directory.CreateDirectory(dir);
        // Each file's single byte is its own number, so player.MidiBytes[0] tells which song is
        // loaded, e.g. {2} means song2.mid.
        for (int i = 0; i < files; i++) File.WriteAllBytes(Path.Combine(dir, "song" + i + ".mid"), new[] { (byte)i });
        // A non-MIDI file sits beside the songs so the listing can be shown to skip it.
        File.WriteAllText(Path.Combine(dir, "readme.txt"), "not a song");
        UnityEngine.Object.Destroy(gm.audioManager.midiScript.gameObject); // the scene's own, on an empty folder
        MidiLoadFromGameFolder midi = Make<MidiLoadFromGameFolder>("MIDI", gm.audioManager.transform);
        // The loader is given the folder as a path relative to the working directory with a
        // leading slash.
        midi.filePath = "/" + Path.GetRelativePath(Directory.GetCurrentDirectory(), dir);
        gm.audioManager.midiScript = midi;
        Engine.Step(1 / 60f);
        return midi;
    }

    /// <summary>
    /// The bytes of the loader's current file, to compare with what the player was handed.
    /// </summary>
    static byte[] FileOf(MidiLoadFromGameFolder midi) => File.ReadAllBytes(midi.fileNames[midi.currentIndex]);

    [Fact]
    public void CustomMidiReplacesTheMusicWithTheFolderSongsUntilTurnedOff() {
        GameManager gm = Game();
        MidiLoadFromGameFolder midi = MidiFolder(gm, 3);
        MidiExternalPlayer player = midi.externalPlayer;
        Make<PlayBGM>("BGM");
        MenuScript menu = Menu(gm);
        Run(0.5f);

        menu.ToggleCustomMIDI(true);

        Assert.False(gm.audioManager.ambienceSource.isPlaying);
        Assert.True(player.MPTK_IsPlaying);
        Assert.Equal(FileOf(midi), player.MidiBytes);
        Assert.True(Make<MIDITransport>(null, "Transport").uiTransport.activeSelf);
        MIDISongName songName = Make<MIDISongName>(null, "Song Name");
        Assert.Equal("song" + player.MidiBytes[0] + ".mid", songName.text.text);

        int first = midi.currentIndex;
        // PageDown goes forward one song. The two PageUp presses then go back two, from first + 1
        // to first − 1, which is (first + 2) % 3 with three songs.
        Hold(KeyCode.PageDown);
        Assert.Equal((first + 1) % 3, midi.currentIndex);
        Hold(KeyCode.PageUp);
        Hold(KeyCode.PageUp);
        Assert.Equal((first + 2) % 3, midi.currentIndex);
        songName.UpdateName();
        Assert.Equal(FileOf(midi), player.MidiBytes);
        Assert.Equal("song" + player.MidiBytes[0] + ".mid", songName.text.text);

        gm.audioManager.ShuffleMidi();
        // After a shuffle the index restarts at 0, the player holds that file, and cleanNames
        // follows the new order of fileNames.
        Assert.Equal(0, midi.currentIndex);
        Assert.Equal(FileOf(midi), player.MidiBytes);
        Assert.Equal(midi.fileNames.Select(Path.GetFileName), midi.cleanNames);

        menu.ToggleCustomMIDI(false);
        Assert.False(player.MPTK_IsPlaying);
        Assert.True(gm.audioManager.ambienceSource.isPlaying);
        Assert.False(Make<MIDITransport>(null, "Transport").uiTransport.activeSelf);
    }

    [Theory]
    [InlineData(0, "", 0)]
    [InlineData(3, "", 0)]
    [InlineData(3, "n", 1)]
    [InlineData(3, "nnn", 0)]
    [InlineData(3, "p", 2)]
    [InlineData(3, "np", 0)]
    public void OnlyMidiFilesAreListedAndNextAndPreviousWrapAround(int files, string moves, int index) {
        GameManager gm = Game();
        MidiLoadFromGameFolder midi = MidiFolder(gm, files);

        foreach (char move in moves) {
            if (move == 'n') midi.PlayNext();
            else midi.PlayPrevious();
        }

        Assert.Equal(index, midi.currentIndex);
        // An empty folder still lists one name, the "MIDI Folder Empty!" entry, hence
        // Math.Max(files, 1).
        Assert.Equal(Math.Max(files, 1), midi.cleanNames.Count);
        if (files == 0) {
            Assert.Equal("MIDI Folder Empty!", midi.GetCurrentSongName());
        } else {
            Assert.All(midi.fileNames, f => Assert.EndsWith(".mid", f));
            Assert.Equal(Path.GetFileName(midi.fileNames[index]), midi.GetCurrentSongName());
            // The player's bytes are only checked after a move, since a move is what loads the
            // current file into it.
            if (moves != "") Assert.Equal(FileOf(midi), midi.externalPlayer.MidiBytes);
        }
    }
}
