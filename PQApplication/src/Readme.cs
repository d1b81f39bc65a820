/*
 * Holds a readme asset's icon, titles and sections as plain serialised data with no behaviour.
 */
using UnityEngine;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public float iconMaxWidth = 128f;
    public string title;
	public string titlesub;
	public Section[] sections;
	public bool loadedLayout;

	[System.Serializable]
	public class Section
	{
		public string heading, text, linkText, url;
	}
}
