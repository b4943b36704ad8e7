/*
 * Mutable holder for one string, starting empty, read and replaced through Text.
 */
using UnityEngine;

namespace Gameplay
{
	public sealed class StringContainer {
		private string	text = string.Empty;
		public StringContainer ()
		{
		}
		public string	Text
		{
			get {return text;}
			set {text = value;}
		}
	}
}
