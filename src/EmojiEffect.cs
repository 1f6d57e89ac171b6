/*
 * Shows sprites inline in a Text. It finds quad tags wrapped in a fully transparent color tag,
 * reads each tag's character quad from the generated vertices, and places an Image with the named
 * sprite over that quad. ModifyMesh rebuilds the tag list from the mesh and marks the effect
 * dirty. The next Update returns the previous images to a per-sprite pool and takes or creates
 * images for the new tags. Nothing happens outside play mode or before Start has run Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// 絵文字エフェクト.
/// </summary>
[RequireComponent(typeof(Text))]
public class EmojiEffect : BaseMeshEffect
{
	/// <summary>
	/// 格納処理済みタグ情報
	/// </summary>
	public class TagItem
	{
		/// <summary>
		/// String index where the quad tag starts; that character's six vertices give the emoji's
		/// place.
		/// </summary>
		public int charIndex;           //!< 文字位置
		public Vector3 position;        //!< 位置
		public Vector2 size;            //!< サイズ.
		public Vector3 offset;          //!< オフセット
		public string spriteName;       //!< スプライト名
		public Image image;             //!< 表示実体
	}

	public Gravity.SpriteTable  spriteTable;    //!< テーブル
	public Vector2      pivotOffset;    //!< 軸点調整パラメータ
	public bool         useFontColor;   //!< フォントカラー利用フラグ.
	public bool         enableDebug;    //!< デバッグフラグ.

	/// <summary>
	/// Set by Init; Update, ModifyMesh and OnDestroy do nothing until it is true.
	/// </summary>
	bool            initFlag;           //!< 初期化フラグ.
	bool            dirtyFlag;          //!< ダーティフラグ.
	/// <summary>
	/// Font size at Init. The scale is the current size divided by this one, so 24 at Init and 36
	/// now gives 1.5.
	/// </summary>
	int             refFontSize;        //!< 参考フォントサイズ.

	float           scale = 1f;         //!< スケール.

	Text            target;             //!< 描画ターゲット.
	List<TagItem>   tagList;            //!< タグ情報.
	List<UIVertex>  vboList;            //!< 頂点バッファ.
	/// <summary>
	/// Images of the previous tag list, which go back to the pool on the next dirty Update.
	/// </summary>
	List<Image>     pendingList;        //!< 破棄予定イメージリスト
    /// <summary>
    /// ReleaseImage indexes this by the image's sprite, so it relies on CreateImage having already
    /// added that sprite's queue.
    /// </summary>
    Dictionary<Sprite, Queue<Image>> imagePool;     //!< スプライトによるイメージプール

    /// <summary>
    /// Captures the name and an optional size, offsetx and offsety, in that order; the text matches
    /// only inside this exact transparent color wrapper.
    /// </summary>
    static Regex TagRegex = new Regex(@"<color=""\#00000000""><quad\sname=(?<name>[\w-]+)(\ssize=(?<size>[+-\.\d]+))?(\soffsetx=(?<offsetx>[+-\.\d]+))?(\soffsety=(?<offsety>[+-\.\d]+))?\s/></color>");      //!< タグ正規表現パターン
    /// <summary>
    /// Adding this to a match index gives the position of the quad tag inside the wrapper.
    /// </summary>
    static readonly int TagOffset = "<color=\"#00000000\">".Length;
    /// <summary>
    /// GetUIVertexStream yields two triangles, six vertices, per character.
    /// </summary>
    const int IndexNumberPerChar = 6;       //!< 文字ごとのインデックス数.

    /// <summary>
    /// コンポーネント開始
    /// </summary>
    protected override void Start()
	{
		if (!Application.isPlaying)
		{
			return;
		}

		Init();
	}


	/// <summary>
	/// コンポーネント終了.
	/// </summary>
	protected override void OnDestroy()
	{
		if (!initFlag)
		{
			return;
		}

		UnInit();
	}


	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		if (!Application.isPlaying || !initFlag)
		{
			return;
		}

		if (!dirtyFlag)
		{
			return;
		}

		if (enableDebug)
		{
			Debug.Log("Update");
		}

		// 現在表示中のものを破棄する
		foreach (var img in pendingList)
		{
			ReleaseImage(img);
		}

		pendingList.Clear();

		// 新規に表示するイメージを作成して配置
		foreach (var tag in tagList)
		{
			tag.image = CreateImage(tag.spriteName);
			// A name missing from the sprite table has no image; CreateImage has logged it.
			if (tag.image == null)
			{
				continue;
			}

			// Offsets scale with the font size: offset (2, 0) plus pivotOffset (0, 1) at scale 1.5
			// gives (3, 1.5).
			var fixedOffset = (tag.offset + (Vector3)pivotOffset) * scale;
			tag.image.rectTransform.anchoredPosition = tag.position + fixedOffset;
			tag.image.rectTransform.sizeDelta = tag.size;

			if (useFontColor)
			{
				tag.image.color = target.color;
			}
			else
			{
				// White leaves the sprite's own colors, while the alpha still follows the text.
				Color color = Color.white;
				color.a = target.color.a;
				tag.image.color = color;
			}
		}

		dirtyFlag = false;
	}


	/// <summary>
	/// 頂点情報変更
	/// </summary>
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!Application.isPlaying || !initFlag)
		{
			return;
		}

		if (enableDebug)
		{
			Debug.Log("ModifyMesh");
		}

		vboList.Clear();
		vh.GetUIVertexStream(vboList);
		UpdateTagList(target.text, vboList.Count);

		// スケール調整
		scale = ((float)target.fontSize / (float)refFontSize);

		// Creating and placing images waits for the next Update.
		dirtyFlag = true;
	}


	/// <summary>
	/// 初期化.
	/// </summary>
	void Init()
	{
		if (enableDebug)
		{
			Debug.Log("Init");
		}

		initFlag = true;

		target = graphic as Text;
		if (target == null)
		{
			Debug.LogError("Target graphic is not Text");
		}

		refFontSize = target.fontSize;
		scale = 1.0f;
		tagList = new List<TagItem>();
		vboList = new List<UIVertex>();
		pendingList = new List<Image>();
		imagePool = new Dictionary<Sprite, Queue<Image>>();
	}

	/// <summary>
	/// 終了処理.
	/// </summary>
	void UnInit()
	{
		if (enableDebug)
		{
			Debug.Log("UnInit");
		}

		// Cleared first so that Update and ModifyMesh stop touching the lists being torn down.
		initFlag = false;

		// 表示中のイメージを破棄.
		foreach (var tag in tagList)
		{
			ReleaseImage(tag.image);
		}

		foreach (var img in pendingList)
		{
			ReleaseImage(img);
		}

		tagList.Clear();
		pendingList.Clear();

		// 実体を破棄
		foreach (var pair in imagePool)
		{
			var que = pair.Value;
			foreach (var image in que)
			{
				// The released images now sit in the pool queues, and their GameObjects are
				// destroyed here.
				Destroy(image.gameObject);
			}
		}

		imagePool.Clear();
	}


	/// <summary>
	/// タグリスト更新
	/// </summary>
	/// <param name="text">テキスト.</param>
	/// <param name="maxCount">最大数.</param>
	void UpdateTagList(string text, int maxCount)
	{
		// 現在表示中のタグ情報を再利用するリストに保存しておく.
		foreach (var tag in tagList)
		{
			// These images go to pendingList to be released in the next Update; ReleaseImage skips
			// a null image left by a missing sprite.
			pendingList.Add(tag.image);
		}

		tagList.Clear();
		var matches = TagRegex.Matches(text);
		foreach (Match match in matches)
		{
			int charIndex = match.Index + TagOffset;
			// Matches come in text order, so the first tag beyond the vertex stream ends the scan;
			// a tag at index 10 needs more than 60 vertices.
			if ((charIndex * IndexNumberPerChar) >= maxCount)
			{
				break;
			}

			Group group = match.Groups["name"];
			string name = group.Value;

			// offsetx
			float offsetX = 0f;
			group = match.Groups["offsetx"];
			if (group.Success)
			{
				// InvariantCulture keeps '.' as the decimal point whatever the device locale.
				offsetX = float.Parse(group.Value, CultureInfo.InvariantCulture);
			}

			// offsety
			float offsetY = 0.0f;
			group = match.Groups["offsety"];
			if (group.Success)
			{
				offsetY = float.Parse(group.Value, CultureInfo.InvariantCulture);
			}

			// リストに格納.
			var tag = new TagItem();
			tag.charIndex = charIndex;
			tag.spriteName = name;
			tag.offset = new Vector3(offsetX, offsetY);
			tagList.Add(tag);
		}

		// タグの文字位置から座標とサイズを生成.
		foreach (var tag in tagList)
		{
			// From a character's first vertex, offsets 1 and 4 are its neighbours along the two
			// edges and give the width and height. Offset 2 is the opposite corner, so the
			// midpoint of 0 and 2 is the quad's centre.
			int base_word_index = tag.charIndex * IndexNumberPerChar;
			var distance_x = Vector3.Distance(vboList[base_word_index].position, vboList[base_word_index + 1].position);
			var distance_y = Vector3.Distance(vboList[base_word_index].position, vboList[base_word_index + 4].position);
			tag.size = new Vector2(distance_x, distance_y);
			tag.position = (vboList[base_word_index].position + vboList[base_word_index + 2].position) / 2.0f;
		}
	}


	/// <summary>
	/// イメージ作成.
	/// </summary>
	/// <returns>当該スプライトのイメージ.</returns>
	/// <param name="spriteName">スプライト名.</param>
	Image CreateImage(string spriteName)
	{
		var template = spriteTable.GetSprite(spriteName);
		if (template == null)
		{
			Debug.LogError("Invalid sprite name " + spriteName, gameObject);
			return null;
		}

		Queue<Image> imageQue;
		// A queue is made for each sprite the first time it is requested, and ReleaseImage later
		// depends on that queue existing.
		if (!imagePool.TryGetValue(template, out imageQue))
		{
			imageQue = new Queue<Image>();
			imagePool.Add(template, imageQue);
		}

		// 使いまわし可能なキューがあればそれを使います
		if (imageQue.Count > 0)
		{
			// A pooled image already carries this sprite, because the queues are keyed by sprite.
			var orgImage = imageQue.Dequeue();
			orgImage.gameObject.SetActive(true);
			return orgImage;
		}

		// なければ新規に作ります
		Image image = CreateDefaultImage();
		image.sprite = template;
		image.name = string.Format("Emoji_{0}", template.name);
		return image;
	}


	/// <summary>
	/// イメージ作成 (Image)
	/// </summary>
	/// <returns>新規Image</returns>
	Image CreateDefaultImage()
	{
		GameObject imageObject = DefaultControls.CreateImage(new DefaultControls.Resources());
		imageObject.layer = gameObject.layer;
		// Parented to the text without keeping its world position, so anchoredPosition is relative
		// to the text's rect.
		imageObject.transform.SetParent(transform, false);

		Image img = imageObject.GetComponent<Image>();
		img.preserveAspect = true;
		// Emoji images do not catch pointer raycasts.
		img.raycastTarget = false;
		return img;
	}


	/// <summary>
	/// イメージ破棄.
	/// </summary>
	/// <param name="image">破棄するイメージ.</param>
	void ReleaseImage(Image image)
	{
		if (image == null)
		{
			return;
		}

		// スプライトをキーにして記録しておく.
		imagePool[image.sprite].Enqueue(image);
		image.gameObject.SetActive(false);
	}
}
