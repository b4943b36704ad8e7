/*
 * Holds one image's metadata and its texture. The constructor asks ContentLoader to load the URL,
 * and the callback stores the texture whenever the loader delivers it.
 */
using UnityEngine;

namespace Gameplay {  
	public sealed class ImageEntry {
	
		private string _title = string.Empty;
		private string _link = string.Empty;
		private string _caption = string.Empty;
		/// <summary>
		/// Null until the loader invokes the callback, so callers of Texture must handle null.
		/// </summary>
		private Texture2D _texture = null;
		private int _id;
		private float _vwidth;
		private float _vheight;
		
		/// <summary>
		/// The url is only passed to the loader and is not stored; FilePath returns link instead.
		/// </summary>
		public ImageEntry(int id, string title, string link, string url, string caption, float vwidth, float vheight) {
			_title = title;
			_link = link;
			_caption = caption;
			_id = id;
			_vwidth = vwidth;
			_vheight = vheight;
			ContentLoader.Instance.LoadTexture(url, CallBack_FileDownloaded);
		}
			
				
		public int Id
		{			
			get { return _id; }			
		}
		
		public string Name
		{			
			get { return _title; }			
		}
		
		public string FilePath
		{			
			get { return _link; }			
		}

		
		public Texture2D Texture
		{			
			get { return _texture; }			
		}
		
		
		public string Caption
		{			
			get { return _caption; }			
		}
		
		
		public float Width
		{			
			get { return _vwidth; }			
		}
		
		
		public float Height
		{			
			get { return _vheight; }			
		}
		
		
		/// <summary>
		/// Invoked by ContentLoader with the loaded texture. Each call replaces the stored texture.
		/// </summary>
		private void CallBack_FileDownloaded (Texture2D texture)
		{
			_texture = texture;
		}
	}
}  
