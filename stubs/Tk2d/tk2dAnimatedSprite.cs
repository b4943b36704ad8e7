// Stand-in for 2D Toolkit 1.x's tk2dAnimatedSprite, written for this project: plays named clips by game time, with no frames.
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

	AnimationCompleteDelegate _onComplete;
	tk2dSpriteAnimationClip _clip;
	int _clipId = -1;
	bool _playing;
	bool _paused;
	bool _ends;
	float _elapsed;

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
		_playing = true;
		_paused = false;
		_ends = false;
		_elapsed = 0f;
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
