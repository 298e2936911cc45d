// The `state` command's lines, read from the game's own objects (see README.md for each line's form).
using System;
using System.Linq;
using UnityEngine;

static class State
{
	public static void Print(Scene s)
	{
		Console.WriteLine("menu=" + (s.menuManager.CurrentMenu == null ? "-" : s.menuManager.CurrentMenu.name) + " escape=" + s.escape.StateToEscape);
		Console.WriteLine("money=" + MyPlayer.myMoney + " shown=" + s.moneyText.text);
		Console.WriteLine("toe=" + s.animationSaka.Target + " skin=" + (SakaBase.sakaItem == null ? 0 : SakaBase.sakaItem.bojaKozeIndex));

		Farbanje f = s.farbanje;
		// parametarskaCetkica is tested first, so it wins when both brush flags are set; with
		// neither set the brush prints as texture.
		string brush = f.parametarskaCetkica ? "parametric" : f.sprejCetkica ? "spray" : "texture";
		Color32 c = f.bojaAlfe;
		Console.WriteLine("brush=" + brush + " size=" + f.poludimenzija + " color=" + c.r + "," + c.g + "," + c.b + "," + c.a
			+ " lak=" + f.lakType + " undo=" + f.listUndo.Count + " undoButton=" + s.app.undoButton.activeSelf);

		for (int i = 0; i < 5; i++)
		{
			NokatBase nail = s.nails[i];
			Texture2D paint = nail.GetTexCrtanje(), mask = nail.GetTexMaskaSljokice();
			int painted = 0, glitter = 0;
			// The sums are long because an int would overflow: at 255 per channel that happens
			// after about 8.4 million painted pixels.
			long r = 0, g = 0, b = 0;
			if (paint != null)
				foreach (Color32 p in paint.GetPixels32())
					if (p.a > 0) { painted++; r += p.r; g += p.g; b += p.b; }
			if (mask != null)
				glitter = mask.GetPixels32().Count(p => p.a > 0);
			// The mean covers painted pixels only, so transparent ones don't darken it; r=510 over
			// 4 pixels gives 127.5, which Mean rounds to 128.
			string rgb = painted == 0 ? "-" : Mean(r, painted) + "," + Mean(g, painted) + "," + Mean(b, painted);
			// painted prints - when the nail has no paint texture, unlike 0 for a texture with no
			// painted pixel; glitter prints 0 when there is no mask.
			Console.WriteLine("nail" + (i + 1) + " painted=" + (paint == null ? "-" : painted.ToString()) + " rgb=" + rgb + " glitter=" + glitter
				+ " stickers=" + nail.transform.FindChild("StikerHolder").childCount
				+ " rhinestones=" + nail.transform.FindChild("CirkonHolder").childCount);
		}

		// An unset list prints nothing after saves=; each entry is cast to SaveItem, so an element
		// of another type throws.
		Console.WriteLine("saves=" + (Parser.listSaveItem == null ? "" : string.Join(",", Parser.listSaveItem.Cast<SaveItem>().Select(x => x.indexName))));
		Console.WriteLine("language=" + LanguageManager.chosenLanguage + " sound=" + (SoundManager.soundOn ? "on" : "off"));
		Console.WriteLine("popup=" + (s.popUpInfo.gameObject.activeInHierarchy ? s.popUpInfo.textPitanje.text : "-"));
	}

	// `items`: for each nail, its shown shape, and each sticker's atlas cell and each rhinestone's mesh and colour, as drawn.
	public static void PrintItems(Scene s)
	{
		for (int i = 0; i < 5; i++)
			Console.WriteLine("nail" + (i + 1) + Items(s.nails[i]));
	}

	static string Items(NokatBase nail)
	{
		// shape lists, in order, the names of every active child of the nail's first child, so
		// more than one can appear.
		string text = " shape=" + string.Join(",", nail.transform.GetChild(0).Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		int k = 0;
		foreach (Transform t in nail.transform.FindChild("StikerHolder"))
		{
			Material m = t.renderer.sharedMaterial;
			Vector2 sc = m.GetTextureScale("_node_2"), of = m.GetTextureOffset("_node_2");
			text += " sticker" + ++k + "=" + N(sc.x) + "," + N(sc.y) + "," + N(of.x) + "," + N(of.y);
		}
		k = 0;
		foreach (Transform t in nail.transform.FindChild("CirkonHolder"))
		{
			Mesh mesh = t.GetComponent<MeshFilter>().mesh;
			Color32 c = t.renderer.sharedMaterial.GetColor("_BaseColor");
			text += " rhinestone" + ++k + "=" + (mesh == null ? "-" : mesh.name) + "," + c.r + "," + c.g + "," + c.b + "," + c.a;
		}
		return text;
	}

	/// <summary>
	/// Up to four decimals in the invariant culture: 0.25 prints 0.25, 1 prints 1 and 0.123456
	/// prints 0.1235, never with a comma.
	/// </summary>
	static string N(float f) { return f.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture); }

	/// <summary>
	/// Halves round away from zero, so 2.5 gives 3, where Math.Round's default would give 2.
	/// </summary>
	static long Mean(long sum, int n) { return (long)Math.Round(sum / (double)n, MidpointRounding.AwayFromZero); }
}
