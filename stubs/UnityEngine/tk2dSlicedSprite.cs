// Part of a small stand-in for the Unity engine, not Unity itself: the 2D sprite plug-in's sliced sprite.
using UnityEngine;

public class tk2dSlicedSprite : MonoBehaviour
{
	[SerializeField] Color m_Color = Color.white;
	[SerializeField] string m_SpriteName;

	public Color color { get => m_Color; set => m_Color = value; }
	public string spriteName => m_SpriteName;

	public void SetSprite(string _name)
	{
		m_SpriteName = _name;
	}
}
