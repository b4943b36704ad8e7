/*
 * Keeps a single static instance, set on Awake, and starts a startup data fetch then. The fetch
 * runs again when focus returns, IsSourceMissing is false and the player's start date is not
 * today. Textures are downloaded by coroutine and passed to a callback.
 */
using UnityEngine;
using System.Collections;
using System;
using P31RestKit;



namespace Gameplay
{
public sealed partial class ContentLoader : MonoBehaviour
{
	int savedPosition;

	ImageEntry source;
	static ContentLoader instance = null;
	
	public static ContentLoader Instance
	{ 
		get 
		{
			return instance; 
		}
	}
	
	public int SavedPosition
	{
		get { return savedPosition; }
		set { savedPosition = value; }
	}

	public ImageEntry Source
	{
		get { return source; }
	}

	public bool IsSourceMissing
	{
		get
		{
			// Turns the null check on source into 1 or 0 and compares it with a table value, so
			// the result depends on that entry as well as on source.
			return (source == null ? 1 : 0) == ValueTable.GetInt(59272);
		}
	}

	void Awake()
	{
		instance = this;
		StartCoroutine(FetchStartupData());
	}
	
	void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus)
		{
			if(!IsSourceMissing)
			{
				if(PlayerController.Instance.StartDate != DateTime.Today)
				{
					StartCoroutine(FetchStartupData());
				}
			}
		}
	}


	public void LoadTexture(string url, Action<Texture2D> onLoaded)
	{
		if(!url.Equals(string.Empty))
		{
			StartCoroutine(LoadTextureRoutine(url, onLoaded));
		}
	}


	public void SavePositionAndRelease()
	{
		// Needs a non-null source, or this line throws before source is cleared.
		savedPosition = source.Id;
		source = null;
	}

	IEnumerator LoadTextureRoutine(string url, Action<Texture2D> onLoaded)
	{
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null)
		{
			// Checked only after the download ends, so state changes during the wait can drop the
			// callback; failed downloads never reach it.
			if(IsSourceMissing)
			{
				onLoaded(www.texture);
			}
		}
	}

}
}
