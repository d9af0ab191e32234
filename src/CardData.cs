using System;
using UnityEngine;

// The picture set of one card (show id): full, board and head pictures with their sizes and zero
// positions for the crop, and the effect and front layers.
[Serializable]
public class CardData : MonoBehaviour
{
	public string[] CardPicNameArr = new string[0];
	public string[] CardEffectPicNameArr = new string[0];
	public string[] CardFrontPicNameArr = new string[0];
	public Vector2[] CardSizeArr = new Vector2[0];
	public Vector2[] CardZeroPosArr = new Vector2[0];
	public Vector2[] CardEffectSizeArr = new Vector2[0];
	public Vector2[] CardEffectZeroPosArr = new Vector2[0];
	public Vector2[] CardFrontSizeArr = new Vector2[0];
	public Vector2[] CardFrontZeroPosArr = new Vector2[0];
	public GameObject ModelObject;

	public virtual Texture2D GetCardPicArr(int id)
	{
		return GetPic(CardPicNameArr, id);
	}

	public virtual Texture2D GetCardEffectPicArr(int id)
	{
		return GetPic(CardEffectPicNameArr, id);
	}

	public virtual Texture2D GetCardFrontPicArr(int id)
	{
		return GetPic(CardFrontPicNameArr, id);
	}

	private Texture2D GetPic(string[] names, int id)
	{
		if (id < 0 || id >= names.Length)
			return null;
		return (Texture2D)Resources.Load(names[id], typeof(Texture2D));
	}
}
