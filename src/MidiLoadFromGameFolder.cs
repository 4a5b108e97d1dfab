/*
 * Builds a playlist from the .mid files in a folder under the working directory and plays them
 * through the external MIDI player. Start resolves the folder and fills two parallel lists that
 * share indexes with currentIndex: fileNames holds full paths and cleanNames holds display names.
 * ShuffleFileLists keeps each path paired with its name. PlayMidi, PlayNext and PlayPrevious move
 * currentIndex with wraparound and pass the path to PlayFromData, which reads the whole file and
 * restarts playback. Update steps the list with the song actions only while the game's customMIDI
 * flag is set.
 */
using MidiPlayerTK;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class MidiLoadFromGameFolder : MonoBehaviour
{
    public int currentIndex;
    public MidiExternalPlayer externalPlayer;
    public string filePath;
    private FileInfo[] fileInfo;
    public List<string> fileNames, cleanNames;
    [HideInInspector] public DirectoryInfo dir;

    GameManager gm;

    void Start()
    {
        gm = GameManager.Instance;
        // filePath is appended as plain text, so it needs its own leading separator; for example
        // "/Midi" gives the Midi folder inside the working directory.
        dir = new DirectoryInfo(Directory.GetCurrentDirectory() + filePath);
        Debug.Log(dir.ToString());
        UpdateMidiFolder();
    }

    void Update()
    {
        if (gm.characterActions.SongNext.WasPressed)
        {
            Debug.Log("Play Next");
            if (gm.customMIDI)
            {
                PlayNext();
            }

        }
        if (gm.characterActions.SongPrev.WasPressed)
        {
            Debug.Log("Play Prev");
            if (gm.customMIDI)
            {
                PlayPrevious();
            }

        }
    }

    public void UpdateMidiFolder()
    {
        // Rebuilding resets the index to 0 so it cannot point past the end of a shorter new list.
        currentIndex = 0;
        fileNames = new List<string>();
        cleanNames = new List<string>();
        fileInfo = dir.GetFiles("*.mid");

        // An empty folder still leaves one entry in each list, so GetCurrentSongName shows the
        // message and index 0 stays valid. Playing that entry tries to open an empty path, which
        // throws inside PlayFromData and is only logged.
        if (fileInfo.Length == 0)
        {
            Debug.Log("No Midi Files Found");
            fileNames.Add("");
            cleanNames.Add("MIDI Folder Empty!");
            return;
        }
            

        foreach (var file in fileInfo)
        {
            fileNames.Add(file.ToString());
        }

        foreach (string s in fileNames)
        {
            // Takes the text after the last backslash or slash as the display name, e.g.
            // "C:\\Game\\Midi\\song.mid" or "/game/Midi/song.mid" gives "song.mid".
            string[] path = s.Split('\\', '/');
            string file = path[path.Length - 1];
            cleanNames.Add(file);
        }

    }

    public void PlayMidi(int index)
    {
        // Any index outside 0..Count-1, including -1, falls back to the first song instead of
        // throwing.
        if (index > -1 && index < fileNames.Count)
        {
            currentIndex = index;
            PlayFromData(fileNames[currentIndex]);
        }
        else
        {
            currentIndex = 0;
            PlayFromData(fileNames[currentIndex]);
        }
    }
    public void PlayNext()
    {
        var nextIndex = currentIndex + 1;
        // Wraps past the end to index 0; for example, with 3 songs index 2 goes to 0.
        if (nextIndex < fileNames.Count)
        {
            currentIndex = nextIndex;
            PlayFromData(fileNames[currentIndex]);
        }
        else
        {
            currentIndex = 0;
            PlayFromData(fileNames[currentIndex]);
        }
    }
    public void PlayPrevious()
    {
        var previousIndex = currentIndex - 1;
        // Wraps below 0 to the last index; for example, from 0 with 5 songs it goes to 4.
        if (previousIndex > -1)
        {
            currentIndex = previousIndex;
            PlayFromData(fileNames[currentIndex]);
        }
        else
        {
            currentIndex = fileNames.Count - 1;
            PlayFromData(fileNames[currentIndex]);
        }
    }

    public void PlayFromData(string filepath)
    {
        try
        {
            // Any exception from opening or reading the file, or from the player calls, is caught
            // and logged, so the caller keeps running.
            using (Stream fsSource = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                byte[] bytes = new byte[fsSource.Length];
                fsSource.Read(bytes, 0, (int)fsSource.Length);

                externalPlayer.MPTK_Stop();
                externalPlayer.MPTK_Play(bytes);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    public void ShuffleFileLists()
    {
        // Fisher-Yates shuffle: each position i swaps with a random one from i to the end, since
        // Random.Range with ints excludes the maximum. The same swap is applied to cleanNames so
        // names stay matched to their paths.
        for (int i = 0; i < fileNames.Count; i++)
        {
            string temp = fileNames[i];
            int randomIndex = UnityEngine.Random.Range(i, fileNames.Count);
            fileNames[i] = fileNames[randomIndex];
            fileNames[randomIndex] = temp;

            string ctemp = cleanNames[i];
            cleanNames[i] = cleanNames[randomIndex];
            cleanNames[randomIndex] = ctemp;
        }

        // Resets to the first entry of the new order; it does not start playback.
        currentIndex = 0;
    }

    public string GetCurrentSongName()
    {
        return cleanNames[currentIndex];
    }

    public void StopMIDI()
    {
        externalPlayer.MPTK_Stop();
    }
}
