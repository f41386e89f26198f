// Stand-in for 2D Toolkit 1.x sprites and animated sprites, written for this project; not tk2d's code.
// Sprites keep their colour. An animated sprite plays a clip on stand-in time (Time.deltaTime x fps,
// one frame at a time); a clip with wrap mode Once ends after its frames and then calls
// animationCompleteDelegate once. Looping clips never end.
// Clip lookup: when `anim` holds clips (set by a host table), names are looked up there (-1 when
// unknown); without a clip library every name asked for becomes a clip of its own (30 frames at
// 30 fps, Once), so the scripts' lookups succeed.
using System.Collections.Generic;
using EngineHost;
using UnityEngine;

[StandIn]
public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] protected Color _color = Color.white;
    [SerializeField] protected int _spriteId = 0;

    public Color color { get { return _color; } set { _color = value; } }
    public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimationFrame
{
    public int spriteId;
    public bool triggerEvent;
    public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

    public string name = "Default";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public int loopStart = 0;
    public WrapMode wrapMode = WrapMode.Once;
}

[StandIn]
public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public int GetClipIdByName(string name)
    {
        if (clips == null) return -1;
        for (int i = 0; i < clips.Length; i++) if (clips[i] != null && clips[i].name == name) return i;
        return -1;
    }
}

public class tk2dAnimatedSprite : tk2dSprite
{
    public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

    public tk2dSpriteAnimation anim;
    public int clipId = 0;
    public bool playAutomatically = false;
    public AnimationCompleteDelegate animationCompleteDelegate;

    List<tk2dSpriteAnimationClip> ownClips = new List<tk2dSpriteAnimationClip>();
    tk2dSpriteAnimationClip currentClip;
    float clipTime;   // in frames
    float clipFps = 30f;
    bool playing;

    bool HasLibrary { get { return anim != null && anim.clips != null && anim.clips.Length > 0; } }

    tk2dSpriteAnimationClip ClipAt(int id)
    {
        if (HasLibrary) return id >= 0 && id < anim.clips.Length ? anim.clips[id] : null;
        return id >= 0 && id < ownClips.Count ? ownClips[id] : null;
    }

    static int FrameCount(tk2dSpriteAnimationClip clip) { return clip.frames != null ? clip.frames.Length : 0; }

    public bool Playing { get { return playing; } }
    public bool isPlaying { get { return playing; } }
    public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
    public float ClipTimeSeconds { get { return clipFps > 0f ? clipTime / clipFps : 0f; } }

    public float ClipFps
    {
        get { return clipFps; }
        set { if (currentClip != null) clipFps = value > 0f ? value : currentClip.fps; }
    }

    public int GetClipIdByName(string name)
    {
        if (HasLibrary) return anim.GetClipIdByName(name);
        if (string.IsNullOrEmpty(name)) return -1;
        for (int i = 0; i < ownClips.Count; i++) if (ownClips[i].name == name) return i;
        tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
        clip.name = name;
        clip.frames = new tk2dSpriteAnimationFrame[30];
        for (int i = 0; i < clip.frames.Length; i++) clip.frames[i] = new tk2dSpriteAnimationFrame();
        ownClips.Add(clip);
        return ownClips.Count - 1;
    }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        return ClipAt(GetClipIdByName(name));
    }

    public bool IsPlaying(string name) { return playing && currentClip != null && currentClip.name == name; }

    public void Play() { Play(clipId, 0f); }
    public void Play(float clipStartTime) { Play(clipId, clipStartTime); }
    public void Play(string name) { Play(GetClipIdByName(name), 0f); }
    public void Play(string name, float clipStartTime) { Play(GetClipIdByName(name), clipStartTime); }
    public void Play(int id) { Play(id, 0f); }

    public void Play(int id, float clipStartTime)
    {
        tk2dSpriteAnimationClip clip = ClipAt(id);
        if (clip == null) { Debug.LogWarning("tk2dAnimatedSprite: no clip " + id + " on " + name); return; }
        clipId = id;
        currentClip = clip;
        clipFps = clip.fps > 0f ? clip.fps : 30f;
        clipTime = clipStartTime * clipFps;
        bool still = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single || clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.RandomFrame
            || FrameCount(clip) == 0;
        playing = !still;
    }

    public void PlayFromFrame(int frame) { Play(clipId, 0f); SetFrame(frame); }
    public void PlayFromFrame(string name, int frame) { Play(name, 0f); SetFrame(frame); }

    public void SetFrame(int currFrame) { SetFrame(currFrame, false); }
    public void SetFrame(int currFrame, bool triggerEvent)
    {
        if (currentClip == null) currentClip = ClipAt(clipId);
        if (currentClip == null) return;
        int n = FrameCount(currentClip);
        clipTime = n > 0 ? Mathf.Clamp(currFrame, 0, n - 1) : 0;
    }

    public void Stop() { playing = false; }
    public void StopAndResetFrame() { playing = false; clipTime = 0f; }
    public void Pause() { playing = false; }
    public void Resume() { if (currentClip != null) playing = true; }

    void Start()
    {
        if (playAutomatically) Play(clipId);
    }

    void Update()
    {
        if (!playing || currentClip == null) return;
        clipTime += Time.deltaTime * clipFps;
        if (currentClip.wrapMode != tk2dSpriteAnimationClip.WrapMode.Once) return;   // looping clips never end
        if ((int)clipTime < FrameCount(currentClip)) return;
        clipTime = FrameCount(currentClip) - 1;
        playing = false;
        if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
    }
}
