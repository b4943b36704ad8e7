// Stand-in for 2D Toolkit 1.x's tk2dAnimatedSprite, written for this project: plays named clips by game time, showing the frames the host gives (else one blank frame named after the clip).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	// Game seconds a clip that ends takes to end.
	public const float ClipSeconds = 0.5f;

	static readonly List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

	// The clip library the art would give: a clip's frames by sprite name, spread over ClipSeconds. A
	// clip with none listed (the host lists the ones the code reads frames of) shows one blank frame
	// named after the clip.
	public static readonly Dictionary<string, string[]> ClipFrames = new Dictionary<string, string[]>();

	AnimationCompleteDelegate _onComplete;
	tk2dSpriteAnimationClip _clip;
	int _clipId = -1;
	bool _playing;
	bool _paused;
	bool _ends;
	float _elapsed;
	float _frameTime;

	// The art that says which clips loop is missing. A clip whose end the code waits for (it sets this
	// after starting the clip) plays once and ends; any other clip loops until it is stopped or replaced.
	public AnimationCompleteDelegate animationCompleteDelegate
	{
		get { return _onComplete; }
		set
		{
			_onComplete = value;
			_ends = value != null;
		}
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return _clip; }
	}

	// True from Play until the clip ends or Stop; a paused clip still counts as playing.
	public bool IsPlaying
	{
		get { return _playing; }
	}

	public void Play(string name)
	{
		name = name ?? string.Empty;
		lock (clips)
		{
			_clipId = clips.FindIndex(c => c.name == name);
			if (_clipId < 0)
			{
				clips.Add(new tk2dSpriteAnimationClip { name = name });
				_clipId = clips.Count - 1;
			}
			_clip = clips[_clipId];
		}
		// As tk2d, the clip's first frame shows at once; a clip the host gives no frames has one blank
		// frame named after it.
		string[] frames;
		spriteId = GetSpriteIdByName(ClipFrames.TryGetValue(name, out frames) ? frames[0] : name);
		_playing = true;
		_paused = false;
		_ends = false;
		_elapsed = 0f;
		_frameTime = 0f;
	}

	public void Play()
	{
		Play(_clip != null ? _clip.name : string.Empty);
	}

	public void Pause()
	{
		_paused = true;
	}

	public void Resume()
	{
		_paused = false;
	}

	public void Stop()
	{
		_playing = false;
		_clip = null;
		_clipId = -1;
	}

	void Update()
	{
		string[] frames;
		// As a real animated sprite, a playing clip moves on through its frames.
		if (_playing && !_paused && ClipFrames.TryGetValue(_clip.name, out frames))
		{
			_frameTime += Time.deltaTime;
			spriteId = GetSpriteIdByName(frames[(int)(_frameTime / ClipSeconds * frames.Length) % frames.Length]);
		}
		if (!_playing || _paused || !_ends)
		{
			return;
		}
		_elapsed += Time.deltaTime;
		if (_elapsed < ClipSeconds)
		{
			return;
		}
		_playing = false;
		if (_onComplete != null)
		{
			_onComplete(this, _clipId);
		}
	}
}
