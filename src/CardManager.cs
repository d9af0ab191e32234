using System;
using UnityEngine;

// Holds the card picture objects (one per show id, each with its CardData) under "Cards".
[Serializable]
public class CardManager : MonoBehaviour
{
	// [0] the full picture size, [1] the board picture size.
	public Vector2[] DefaultCardSizeArr = new Vector2[] { new Vector2(512, 512), new Vector2(256, 256) };

	private GameObject[] CardObjArr;

	public virtual GameObject GetCardObject(int showID)
	{
		if (CardObjArr == null)
			InitCardObject();
		if (showID < 0 || showID >= CardObjArr.Length)
			return null;
		return CardObjArr[showID];
	}

	public virtual CardData GetCardData(int showID)
	{
		GameObject obj = GetCardObject(showID);
		return obj ? obj.GetComponent<CardData>() : null;
	}

	// Built-in picture data: sizes and zero positions are {x, y} pairs per subtype (0 full, 1 board).
	private void InitCardObject()
	{
		CardObjArr = new GameObject[4];
		AddCard(0, new float[] { 1024, 1024, 512, 512 }, new float[] { 128, 256, 0, 0 }, true, false);
		AddCard(1, new float[] { 512, 512, 256, 256 }, new float[] { 0, 0, 0, 0 }, false, true);
		AddCard(2, new float[] { 768, 1024, 512, 512 }, new float[] { 64, 0, 0, 0 }, false, false);
		AddCard(3, new float[] { 512, 512, 256, 256 }, new float[] { 0, 0, 0, 0 }, false, false);
	}

	private void AddCard(int id, float[] size, float[] zero, bool effect, bool front)
	{
		GameObject obj = new GameObject("Card " + id);
		obj.transform.parent = transform;
		obj.SetActive(false);
		CardData data = obj.AddComponent<CardData>();
		string n = "Card " + id;
		data.CardPicNameArr = new string[] { n + " Full", n + " Board", n + " Head" };
		data.CardSizeArr = Pairs(size);
		data.CardZeroPosArr = Pairs(zero);
		if (effect)
		{
			data.CardEffectPicNameArr = new string[] { n + " Effect Full", n + " Effect Board" };
			data.CardEffectSizeArr = Pairs(size);
			data.CardEffectZeroPosArr = Pairs(zero);
		}
		if (front)
		{
			data.CardFrontPicNameArr = new string[] { n + " Front Full", n + " Front Board" };
			data.CardFrontSizeArr = Pairs(size);
			data.CardFrontZeroPosArr = Pairs(zero);
		}
		CardObjArr[id] = obj;
	}

	private static Vector2[] Pairs(float[] v)
	{
		Vector2[] arr = new Vector2[v.Length / 2];
		for (int i = 0; i < arr.Length; i++)
			arr[i] = new Vector2(v[2 * i], v[2 * i + 1]);
		return arr;
	}
}
