// Stand-in for the 2D Toolkit sprites the game uses (tk2dSprite, tk2dAnimatedSprite), written for this
// project from the game's calls; not tk2d's code.
// A sprite keeps its colour. An animated sprite knows every clip name it is asked for (each name gets
// an id); a played clip finishes after one second of Time.deltaTime and then calls
// animationCompleteDelegate once.
using System.Collections.Generic;
using EngineHost;
using UnityEngine;

[StandIn]
public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class tk2dAnimatedSprite : tk2dSprite
{
    public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

    const float ClipLength = 1f;

    public int clipId;
    public AnimationCompleteDelegate animationCompleteDelegate;
    public float ClipFps { get; set; } = 30f;

    List<string> clipNames = new List<string>();
    float playedFor;
    bool playing;

    public int GetClipIdByName(string name)
    {
        if (string.IsNullOrEmpty(name)) return -1;
        if (!clipNames.Contains(name)) clipNames.Add(name);
        return clipNames.IndexOf(name);
    }

    public void Play()
    {
        playedFor = 0f;
        playing = true;
    }

    public void Play(string name, float clipStartTime)
    {
        clipId = GetClipIdByName(name);
        Play();
    }

    public void PlayFromFrame(string name, int frame) { Play(name, 0f); }

    public void SetFrame(int frame) { }

    void Update()
    {
        if (!playing) return;
        playedFor += Time.deltaTime;
        if (playedFor < ClipLength) return;
        playing = false;
        if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
    }
}
